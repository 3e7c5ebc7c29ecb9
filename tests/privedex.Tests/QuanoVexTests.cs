/*
 * Tests CByte, a byte buffer built from several text forms, and the BER classes that parse and
 * build tag-length-value objects. Strings convert implicitly to CByte, so hex, prefixed text and
 * BER text all pass through the same parsing. The BER tests trace short, long and indefinite
 * lengths, multi-byte tags, children and truncated input.
 */
using QuanoVex;
using Xunit;

namespace privedex.Tests
{
    public class CByteTests
    {
        [Fact]
        public void TextFormsGiveTheirBytes()
        {
            // Spaces between the hex pairs are ignored.
            Assert.Equal("00A4040C", new CByte("00 A4 04 0C").ToHexString());
            // After the S: prefix the rest is text at one byte per letter, so four letters give
            // four bytes.
            Assert.Equal("D2E5F1F2", new CByte("S:Тест").ToHexString());
            Assert.Equal("010203", new CByte("BASE64:AQID").ToHexString());
            // Text that is not hex is read as ASCII, so Hello gives five bytes.
            Assert.Equal("48656C6C6F", new CByte("Hello").ToHexString());
            Assert.Equal(0, new CByte("").Length);
            // Empty input gives a zero-length buffer, which is not equal to a one-byte one.
            Assert.False(new CByte("").Equals(new CByte("01")));
        }

        [Fact]
        public void BerTextEncodesNestedObjects()
        {
            CByte ber = "BER:{6F={84=A000}{A5={50=4142}}}";
            // Traced: 84=A000 becomes 84 02 A0 00, and 50=4142 becomes 50 02 41 42 wrapped in A5
            // 04. 6F then wraps both children, 4 + 6 = 10 bytes, as 6F 0A.
            Assert.Equal("6F0A8402A000A50450024142", ber.ToHexString());
            // One brace is left unclosed, and that raises BERException.
            Assert.Throws<BERException>(() => new CByte("BER:{6F={84=A000}"));
        }

        [Fact]
        public void RangesConcatenationXorAndOr()
        {
            CByte a = "01 02 03 04";
            // The indexer takes a start and a count: two bytes from index 1.
            Assert.Equal("0203", a[1, 2].ToHexString());
            // The + operator builds a new buffer and leaves a unchanged, whereas Add and PadLeft
            // below change a in place.
            CByte sum = a + new byte[] { 5 };
            Assert.Equal("0102030405", sum.ToHexString());
            Assert.Equal("01020304", a.ToHexString());
            Assert.Equal("FEFD", (a[0, 2] ^ new CByte("FF FF")).ToHexString());
            Assert.Equal("0F03", (new CByte("0F 01") | new CByte("05 03")).ToHexString());
            Assert.True(a == "01020304");
            a.Add(9);
            Assert.Equal("0102030409", a.ToHexString());
            // PadLeft fills from the left up to a total of 7 bytes: five bytes plus two EE.
            a.PadLeft(7, 0xEE);
            Assert.Equal("EEEE0102030409", a.ToHexString());
        }

        [Fact]
        public void BinaryOperationsReadBitsAndValues()
        {
            // 0xC5 is 11000101, and bits 6 and 7 are both set, giving 3.
            Assert.Equal(3, ((byte)0xC5).GetBitRange(6, 7));
            // Bits 4 to 7 of 0x05 are set to A, giving 0xA5.
            Assert.Equal(0xA5, ((byte)0x05).SetBitRange(4, 7, 0xA));
            Assert.True(((byte)0x80).GetBitState(7));
            // The two bytes from index 0 are read lowest first, so 01 02 becomes 0x0201.
            Assert.Equal(0x0201, BinaryOperations.FromArray<ushort>(new byte[] { 1, 2 }, 0, 2));
            Assert.Equal(16, BinaryOperations.GetBitLength(0x100));
        }
    }

    public class BerTests
    {
        [Fact]
        public void ShortAndLongFormLengths()
        {
            // In the short form the single length byte 02 is the length itself.
            var shortForm = BERObject.Parse("04 02 AA BB");
            Assert.Equal(2, shortForm.Length.Value);
            Assert.Equal("AABB", shortForm.Data.ToHexString());
            Assert.Equal("02", shortForm.Length.RawValue.ToHexString());

            // 81 says one more length byte follows, and that byte 80 is 128. The 256 hex digits
            // give those 128 content bytes, so the raw object is 1 + 2 + 128 = 131 bytes.
            CByte longData = "04 81 80" + new string('0', 256);
            var longForm = BERObject.Parse(longData);
            Assert.Equal(128, longForm.Length.Value);
            Assert.Equal(2, longForm.Length.LengthByteCount);
            Assert.Equal(131, longForm.RawValue.Length);
            // 256 needs two length bytes, so the long form is 82 01 00. Setting 5 returns to the
            // one-byte short form.
            var length = new BERLength { Value = 256 };
            Assert.Equal("820100", length.RawValue.ToHexString());
            length.Value = 5;
            Assert.Equal(1, length.LengthByteCount);

            // Indefinite form: a zero byte inside the content is not the end marker.
            int index = 0;
            // After 80 the nested object 04 02 00 AA is stepped over by its own length, so its 00
            // counts as content and only the final 00 00 ends the value.
            Assert.Equal(7, BERLength.Parse("80 04 02 00 AA 00 00", ref index).Value);
        }

        [Fact]
        public void MultiByteTag()
        {
            // In 7F the class bits give Application and the constructed bit is set. Its low five
            // bits are all ones, so the tag number comes from the next byte, 21.
            var obj = BERObject.Parse("7F 21 02 01 00");
            Assert.Equal(0x21, obj.Tag.Identifier);
            Assert.Equal(BERTagType.Application, obj.Tag.Type);
            Assert.True(obj.Tag.IsConstructed);
            // 9F is a context-specific, primitive tag, and its number continues through 81 and 80,
            // which have the high bit set, up to 01.
            Assert.False(((BERTag)(CByte)"9F 81 80 01").IsConstructed);
            BERTag tag = (CByte)"1F 81 01";
            // In base-128 digits, 81 01 encodes 1 × 128 + 1 = 129.
            Assert.Equal(129, tag.Identifier);
            var built = new BERTag { Identifier = 129 };
            Assert.Equal("1F8101", built.RawValue.ToHexString());
            built.Identifier = 5;
            // Numbers up to 30 fit into the first byte, so 5 needs no extra bytes.
            Assert.Equal("05", built.RawValue.ToHexString());
        }

        [Fact]
        public void ConstructedObjectHasChildren()
        {
            // The value of an authority key identifier extension: SEQUENCE { [0] keyIdentifier }.
            var aki = BERObject.Parse("30 06 80 04 7A 28 90 2B");
            // The SEQUENCE holds one child with tag 80, context-specific, whose four content bytes
            // are the key identifier.
            Assert.Single(aki.Children);
            Assert.Equal(BERTagType.ContextSpecific, aki.Children[0].Tag.Type);
            Assert.Equal("7A28902B", aki.Children[0].Data.ToHexString());
        }

        [Fact]
        public void TruncatedInputRaisesBerException()
        {
            // Each input runs short. 04 05 promises five bytes but has two, and the inner 04 05
            // overruns its 30 04 parent. 5F announces a tag byte that never comes, and empty input
            // has no tag at all.
            Assert.Throws<BERException>(() => BERObject.Parse("04 05 01 02"));
            Assert.Throws<BERException>(() => BERObject.Parse("30 04 04 05 01 02"));
            Assert.Throws<BERException>(() => BERObject.Parse("5F"));
            Assert.Throws<BERException>(() => BERObject.Parse(new CByte()));
        }
    }
}
