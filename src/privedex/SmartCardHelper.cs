/*
 * Extension methods that drive a contact smart card through ISO 7816-4 APDUs: selecting the
 * tachograph application and its elementary files, reading and writing files in 255-byte pieces,
 * reading whole BER-encoded objects, verifying a PIN and chaining long commands. Every command
 * goes through ExecuteAPDU, which sends it via RunCommand, fetches pending data with GET RESPONSE
 * on a 61xx status, and throws NORBELIOCardException on any other unexpected status word. FindCard
 * walks the readers of a PCSCReadersManager and hands each candidate to GetIsCardValid, which
 * reads the card type, identification fields, activity data and two certificates into an NKMCard.
 * Reads and updates act on whichever file the last SelectEF chose, so selection must come first.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using SmartCard.PCSC;
using SmartCard.PCSC.Native;
using QuanoVex;

namespace privedex
{
    public static class SmartCardHelper
    {
        /// <summary>
        /// Поиск подлинной карты.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="manager">Менеджер устройств чтения.</param>
        /// <param name="window">Окно в котором искать карту.</param>
        /// <param name="type">Тип карты.</param>
        /// <param name="pin">Вериффицировать ПИН?</param>
        /// <param name="value">ПИН код.</param>
        /// <param name="close_card">Закрывать карту после поиска?</param>
        /// <returns>Найденную карту или null.</returns>
        public static NKMCard FindCard(this object card, ref PCSCReadersManager manager, frmNKM window, byte type = 2, bool pin = false, string value = "", bool close_card = true)
        {
            // One NKMCard is created up front and passed by ref to the check of each candidate
            // reader; it is returned only when a check succeeds.
            NKMCard wcard = new NKMCard();
            // Errors raised outside the per-reader handling are shown through this delegate,
            // queued on the form's thread with BeginInvoke.
            Action<Exception> exception = delegate(Exception ex)
            {
                window.ReportError(ex, "Ошибка");
            };
            // Cleared only when a valid card is returned, so the context stays open for the caller
            // to keep using the connected reader; on every other exit the context is released.
            bool close_manager = true;
            try
            {
                // Releasing before establishing drops any context left from an earlier search, so
                // each call starts with a fresh user-scope context.
                manager.ReleaseContext();
                manager.EstablishContext(READERSCONTEXTSCOPE.SCOPE_USER);
                // Readers are tried in the manager's order and the first one that passes every
                // check wins; later readers are not touched.
                foreach (ISCard reader in manager)
                {
                    try
                    {
                        // Any failure from here on for this reader (connect, ATR parse, cast to
                        // ISCard2, reading files) is swallowed by the empty catch below and the
                        // loop moves to the next reader.
                        reader.Connect(SCARDSHAREMODE.SHARE_SHARED, SCARDPROTOCOL.PROTOCOL_T0);
                        CByte atr                      = reader.Atr;
                        string country = null, issuer = null, year = null, serial = null;
                        // Only cards whose ATR is non-empty and accepted by ATRHelper.ParseATR are
                        // considered; the parsed country, issuer, year and serial are not used
                        // further here.
                        if (!string.IsNullOrEmpty(reader.Atr) && ATRHelper.ParseATR(atr, ref country, ref issuer, ref year, ref serial))
                        {
                            card                    = reader;
                            if (pin) 
                            {
                                Action<string> report_error = delegate(string message)
                                {
                                    window.ReportError(message, "Ошибка");
                                };
                                try
                                {                                    
                                    reader.Verify(value);
                                }
                                catch (Exception ex)
                                {
                                    // A rejected PIN ends the whole search rather than moving to
                                    // other readers: the message is posted to the form, the
                                    // context is released and null returned. With the Verify
                                    // overload below, a 63Cx status arrives here as a message
                                    // giving the attempts left.
                                    window.BeginInvoke(report_error, "Error verifing card PIN: {0}".FormatArgs(ex.Message));
                                    manager.ReleaseContext();
                                    return null;
                                }
                            }
                            // The cast needs the reader to implement ISCard2; if it does not, the
                            // exception lands in the per-reader catch. type and close_card pass
                            // through unchanged and no password delegate is given.
                            if (((ISCard2)card).GetIsCardValid(ref wcard, type, close_card))
                            {
                                close_manager       = false;
                                return wcard;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // BeginInvoke queues the report on the form's thread without waiting; the method
                // then still releases the context and returns null.
                window.BeginInvoke(exception, ex);
            }
            if (close_manager)
                manager.ReleaseContext();
            return null;
        }
        /// <summary>
        /// Проверка валидности карты.
        /// </summary>
        /// <param name="card">Карта</param>
        /// <param name="wcard">Получаемая карта.</param>
        /// <param name="type">Тип карты.</param>
        /// <param name="close_card">Закрывать карту.</param>
        /// <param name="get_password">Делегат на получение пароля.</param>
        public static bool GetIsCardValid(this ISCard2 card, ref NKMCard wcard, byte type = 2, bool close_card = true, StringAction get_password = null)
        {
            // Stays true on every path that should leave wcard without a card reference; it is set
            // to false only on the two successful exits, and the finally block then keeps
            // wcard.Card.
            bool release_card       = true;
            try
            {
                wcard.Card                = card;
                // The application must be selected before its elementary files; each SelectEF call
                // below makes the next BinaryRead or ReadASN1 act on that file.
                card.SelectTachograph();
                card.SelectEF("0501");
                CByte data              = card.BinaryRead(0, 3);
                // The first of the three bytes read is the card type; it decides both the filter
                // below and which activity-data lengths are tried.
                wcard.CardType          = data[0];
                // A type of 0 accepts any card. Example: type 2 with a card reporting 1 returns
                // false, after which the finally block unpowers the card if close_card is set and
                // clears wcard.Card.
                if (type > 0 && wcard.CardType != type) return false;
                card.SelectEF("0520");
                bool verified           = false;
                bool verification_tried = false;
                try
                {
                    wcard.EF_Identification = card.BinaryRead(0, 65);
                }
                catch
                {
                    // A failed read here is taken as needing a PIN. Without a get_password
                    // delegate the method returns true just below, keeping wcard.Card but with no
                    // identification data; with one, the returned password is verified unless null
                    // and the read is retried. A Verify error here reaches the outer catch and
                    // gives false.
                    verified                = true;
                    if (get_password != null)
                    {
                        string pass         = get_password();   
                        if (pass != null)
                            card.Verify(pass);
                        verification_tried  = true;
                    }
                }
                try
                {
                    if (verified && !verification_tried)
                    {
                        release_card        = false;
                        return true;
                    }
                    // The file is read again on every path that reaches this line, also when the
                    // first read succeeded. Failures in this block are ignored, so a card can
                    // still pass with unset serial and dates.
                    wcard.EF_Identification = card.BinaryRead(0, 65);
                    // Bytes 1 to 16 hold the serial number as ASCII text.
                    wcard.SerialNumber      = wcard.EF_Identification[1, 16].ToString(System.Text.Encoding.ASCII);
                    // Each date is a big-endian 32-bit count of seconds after the 1970 base: bytes
                    // 53-56 issue date, 57-60 valid-from, 61-64 valid-to. Example: bytes 00 00 0E
                    // 10 give 3600 seconds, one hour after the base.
                    wcard.IssueDate         = new DateTime(1970, 1, 1)
                        .AddSeconds(wcard.EF_Identification[53] << 24 | wcard.EF_Identification[54] << 16 | wcard.EF_Identification[55] << 8 | wcard.EF_Identification[56]);
                    wcard.ValidFrom         = new DateTime(1970, 1, 1)            
                        .AddSeconds(wcard.EF_Identification[57] << 24 | wcard.EF_Identification[58] << 16 | wcard.EF_Identification[59] << 8 | wcard.EF_Identification[60]);
                    wcard.ValidTo           = new DateTime(1970, 1, 1)            
                        .AddSeconds(wcard.EF_Identification[61] << 24 | wcard.EF_Identification[62] << 16 | wcard.EF_Identification[63] << 8 | wcard.EF_Identification[64]);
                }
                catch
                {
                }
                // Activity data is read only for card types 1 and 2, each trying a larger length
                // first and a smaller one if that read throws, e.g. 496 then 202 bytes for type 2;
                // other types skip the read.
                switch (wcard.CardType)
                {
                    case 2:
                    {
                        card.SelectEF("0504");
                        try
                        {
                            wcard.DriverActivityData = card.BinaryRead(0, 496);
                        }
                        catch
                        {
                            wcard.DriverActivityData = card.BinaryRead(0, 202);
                        }
                        break;
                    }
                    case 1:
                    {
                        card.SelectEF("0504");
                        try
                        {
                            wcard.DriverActivityData = card.BinaryRead(0, 13780);
                        }
                        catch
                        {
                            wcard.DriverActivityData = card.BinaryRead(0, 5548);
                        }
                        break;
                    }
                }
                // Both certificates are read as whole BER objects and parsed by X509Certificate2;
                // a failure on either lands in the outer catch and the card is rejected.
                card.SelectEF("C200");
                data                    = card.ReadASN1();
                wcard.Certificate       = new X509Certificate2((byte[])data);
                card.SelectEF("C208");
                data                    = card.ReadASN1();
                wcard.CACertificate     = new X509Certificate2((byte[])data);
                release_card            = false;
            }
            catch
            {
                // Unpowers the card on any failure above, whatever close_card says; the finally
                // block runs afterwards as well.
                if (wcard != null && wcard.Card != null)
                    wcard.Card.Disconnect(SCARDDISPOSITION.UNPOWER_CARD);
                return false;
            }
            finally
            {
                // With close_card true the card is unpowered on every exit, success included; on
                // success the reference in wcard.Card is still kept.
                if (close_card && wcard != null && wcard.Card != null) wcard.Card.Disconnect(SCARDDISPOSITION.UNPOWER_CARD);
                if (release_card)
                {
                    wcard.Card = null;
                }
            }
            return true;
        }
        /// <summary>
        /// Выбор приложения тахографа.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <returns>Ответ карты.</returns>
        public static IAPDUAnswer SelectTachograph(this ISCard card)
        {
            IAPDUAnswer answer      = null;
            // SELECT with P1 04 picks the application by the given name bytes; P2 0C asks for no
            // response data, hence Le 0. Only status 9000 is accepted.
            card.ExecuteAPDU("00 A4 04 0C", "FF 54 41 43 48 4F", out answer, 0, 0x9000, 0xFFFF);
            return answer;
        }
        /// <summary>
        /// Выбор элементарного файла.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="id">Идентификатор файла.</param>
        /// <returns>Ответ карты.</returns>
        public static IAPDUAnswer SelectEF(this ISCard card, CByte id)
        {
            IAPDUAnswer answer      = null;
            // SELECT with P1 02 picks an elementary file by its two-byte identifier such as
            // "0501"; the selection then holds for later READ BINARY and UPDATE BINARY calls.
            card.ExecuteAPDU("00 A4 02 0C", id, out answer, 0, 0x9000, 0xFFFF);
            return answer;
        }
        /// <summary>
        /// Чтение ASN.1 объекта из выбранного файла.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="offset">Смещение в файле.</param>
        /// <param name="progress">Делегат прогресса.</param>
        /// <returns>Данные объекта.</returns>
        public static CByte ReadASN1(this ISCard card, int offset = 0, Action<int, int, IAPDUAnswer> progress = null)
        {
            int index               = 0;
            // The first ten bytes are read only so that BERTag and BERLength can parse the tag and
            // length fields, each advancing index past what it consumed.
            CByte header            = card.BinaryRead(offset, 10, progress);
            BERTag tag              = BERTag.Parse(header, ref index);
            BERLength length        = BERLength.Parse(header, ref index);
            if (length.Value > 0)
            {
                // The object is then read in full from the same offset: tag bytes plus length
                // bytes plus value. Example: a one-byte tag with length field 82 03 E8 (three
                // bytes, value 1000) gives a 1004-byte read, which BinaryRead splits into three
                // 255-byte blocks and one of 239.
                BERObject obj       = BERObject.Parse(card.BinaryRead(offset, length.Value + tag.RawValue.Count + length.LengthByteCount, progress));
                return obj.RawValue;
            }
            else return 0;
        }
        /// <summary>
        /// Чтение данных из выбранного файла.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="offs">Смещение в файле.</param>
        /// <param name="length">Длина данных.</param>
        /// <param name="progress">Делегат прогресса.</param>
        /// <returns>Прочитанные данные.</returns>
        public static CByte BinaryRead(this ISCard card, int offs, int length, Action<int, int, IAPDUAnswer> progress = null)
        {
            IAPDUAnswer answer      = null;
            // Whole 255-byte blocks are read first, then one shorter read for the rest. Example:
            // length 496 gives one block at offs and a 241-byte read at offs + 255; length 65
            // gives no blocks and a single 65-byte read.
            int blocks              = length / 255;
            int offset              = offs;
            CByte result            = 0;
            for (int i = 0; i < blocks; i++, offset += 255)
            {
                // READ BINARY carries the file offset in P1 (high byte) and P2 (low byte) with Le
                // 255; the answers are appended to result in order.
                result             += card.ExecuteAPDU(string.Format("00B0{0:X2}{1:X2}", offset >> 8 & 0xFF, offset & 0xFF), 0, out answer, 255, 0x9000, 0xFFFF);
                if (progress != null) progress(blocks, i, answer);
            }
            // The remainder is sized from how many bytes have been collected so far, and its Le is
            // cast to byte.
            if (result.Count < length)
            {
                result             += card.ExecuteAPDU(string.Format("00B0{0:X2}{1:X2}", offset >> 8 & 0xFF, offset & 0xFF), 0, out answer, (byte)(length - result.Count), 0x9000, 0xFFFF);
                // The last progress report is (1, 1) when there was at most one full block,
                // otherwise (blocks + 1, blocks + 1); e.g. length 13780 gives 54 full blocks, a
                // final 10-byte read at offset 13770 and a last report of (55, 55).
                if (blocks <= 1)
                {
                    if (progress != null) progress(1, 1, answer);
                }
                else
                {
                    if (progress != null) progress(blocks + 1, blocks + 1, answer);
                }
            }
            return result;
        }
        /// <summary>
        /// Запись данных в выбранный файл.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="data">Данные.</param>
        /// <param name="progress">Делегат прогресса.</param>
        public static void BinaryUpdate(this ISCard2 card, CByte data, Action<int, int, IAPDUAnswer> progress = null)
        {
            IAPDUAnswer answer      = null;
            int block_size          = 255;
            // Writing always starts at offset 0 of the selected file, in 255-byte UPDATE BINARY
            // commands with the offset in P1 and P2, then one command for the tail. Example: 600
            // bytes go as 255 at 0, 255 at 255 and 90 at 510, with a last report of (3, 3);
            // exactly 510 bytes need no tail command.
            int blocks              = data.Count / block_size;
            int offset              = 0;
            for (int i = 0; i < blocks; i++, offset += block_size)
            {
                card.ExecuteAPDU(string.Format("00D6{0:X2}{1:X2}", offset >> 8 & 0xFF, offset & 0xFF), data[offset, block_size], out answer, 0, 0x9000, 0xFFFF);
                if (progress != null) progress(blocks, i, answer);
            }
            if (offset < data.Count)
            {
                card.ExecuteAPDU(string.Format("00D6{0:X2}{1:X2}", offset >> 8 & 0xFF, offset & 0xFF), data[offset, data.Count - offset], out answer, 0, 0x9000, 0xFFFF);
                if (blocks <= 1)
                {
                    if (progress != null) progress(1, 1, answer);
                }
                else
                {
                    if (progress != null) progress(blocks + 1, blocks + 1, answer);
                }
            }
        }
        /// <summary>
        /// Проверка ПИН-кода.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="pin_code">ПИН-код.</param>
        /// <returns>Ответ карты.</returns>
        public static IAPDUAnswer Verify(this ISCard card, string pin_code)
        {
            // The PIN block is always 8 bytes prefilled with 0xFF, so a null or empty PIN is sent
            // as all 0xFF.
            CByte data              = new CByte(8, 0xFF);
            // The PIN goes through CByte's string conversion with the "S:" prefix used here, and
            // at most 8 bytes of it, as many as the PIN has characters, are written into the
            // block; a 4-character PIN leaves the last four bytes at 0xFF.
            if (!string.IsNullOrEmpty(pin_code)) data[0, 8] = ((CByte)string.Format("S:{0}", pin_code))[0, pin_code.Length > 8 ? 8 : pin_code.Length];
            return card.Verify(data);
        }
        /// <summary>
        /// Проверка ПИН-кода.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="data">Данные ПИН-кода.</param>
        /// <returns>Ответ карты.</returns>
        public static IAPDUAnswer Verify(this ISCard card, CByte data)
        {
            try
            {
                IAPDUAnswer answer  = null;
                // VERIFY with P1 and P2 zero; only status 9000 counts as success.
                card.ExecuteAPDU("00200000", data, out answer, 0, 0x9000, 0xFFFF);
                return answer;
            }
            catch (NORBELIOCardException ex)
            {
                // A 63Cx status means a wrong PIN with x attempts left; e.g. 0x63C2 becomes a
                // message saying 2 attempts remain. The new exception carries only the message,
                // not SW. Any other card error is rethrown unchanged.
                if ((ex.SW & 0xFFF0) == 0x63C0)
                {
                    throw new NORBELIOCardException(string.Format("Неверный ПИН-код. Осталось попыток: {0:D}", ex.SW & 0x0F));
                }
                throw;
            }
        }
        /// <summary>
        /// Выполнение цепочки APDU команд.
        /// </summary>
        /// <param name="card">Карта.</param>
        /// <param name="header">Заголовок команды.</param>
        /// <param name="data">Данные.</param>
        /// <param name="block_size">Размер блока.</param>
        /// <param name="progress">Делегат прогресса.</param>
        /// <param name="le">Ожидаемая длина ответа.</param>
        /// <param name="expected_sw">Ожидаемое слово состояния.</param>
        /// <param name="mask">Маска слова состояния.</param>
        /// <returns>Данные ответа.</returns>
        public static CByte ExecuteChain(this ISCard card, CByte header, CByte data, int block_size, Action<int, int, IAPDUAnswer> progress = null, byte le = 0, int expected_sw = 0x9000, int mask = 0xFFFF)
        {
            // Data shorter than one block goes as a single command; longer data is split into
            // block_size pieces sent with the chaining bit 0x10 set in CLA, and the last piece
            // goes with that bit cleared so the card knows where the chain ends.
            int blocks              = data.Length / block_size;
            IAPDUAnswer answer      = null;
            CByte result            = 0;
            if (blocks == 0 || data.Length < block_size)
            {
                // Clearing bit 0x10 marks the command as unchained even if the given header had it
                // set.
                header[0]          &= 0xEF;
                result              = card.ExecuteAPDU(header, data, out answer, le, expected_sw, mask);
                if (progress != null) progress(1, 1, answer);
                return result;
            }
            else
            {
                int block           = 1;
                int offset          = 0;
                // When the data divides exactly, the last full block is held back so it goes out
                // unchained. Example with block_size 255: 600 bytes give two chained blocks and a
                // 90-byte final (total 3); 510 bytes give one chained block and a 255-byte final
                // (total 2).
                if (blocks * block_size == data.Length) blocks--;
                // The chained blocks and the final one.
                int total           = blocks + 1;
                while (blocks > 0)
                {
                    header[0]      |= 0x10;
                    result          = card.ExecuteAPDU(header, data[offset, block_size], out answer, le, expected_sw, mask);
                    if (progress != null) progress(total, block, answer);
                    offset         += block_size;
                    block++;
                    blocks--;
                }
                if (offset < data.Length)
                {
                    header[0]      &= 0xEF;
                    result          = card.ExecuteAPDU(header, data[offset, data.Length - offset], out answer, le, expected_sw, mask);
                    if (progress != null) progress(total, block, answer);
                }
                // Only the data of the last answer is returned; answers to the chained blocks
                // reach only the progress callback.
                return result;
            }
        }
        /// <summary>
        /// Выполнение APDU команды.
        /// </summary>
        public static CByte ExecuteAPDU(this ISCard card, CByte header, CByte data, byte le = 0, int expected_sw = 0x9000, int mask = 0xFFFF)
        {
            IAPDUAnswer answer      = null;
            // Overload for callers that do not need the raw answer object.
            return card.ExecuteAPDU(header, data, out answer, le, expected_sw, mask);
        }
        /// <summary>
        /// Выполнение APDU команды с получением ответа карты.
        /// </summary>
        public static CByte ExecuteAPDU(this ISCard card, CByte header, CByte data, out IAPDUAnswer ans, byte le = 0, int expected_sw = 0x9000, int mask = 0xFFFF)
        {
            byte cla                = header[0];
            byte ins                = header[1];
            byte p1                 = header[2];
            byte p2                 = header[3];
            // Lc is the data length taken modulo 256; empty data is passed as null so no command
            // body is sent.
            ans                     = card.RunCommand(cla, ins, p1, p2, (byte)(data.Count & 0xFF), le, data.Count > 0 ? (byte[])data : null);
            // The status word is compared under the mask: with the default 0xFFFF only 9000
            // passes, while a mask of 0xFF00 would accept any 90xx.
            if (ans.CompareSW(mask, expected_sw))
            {
                return ans.Data;
            }
            else if (ans.SW1 == 0x61 && ans.SW2 > 0)
            {
                // A 61xx status means xx more bytes are waiting; GET RESPONSE (INS C0) with Le xx
                // fetches them, and its data is returned without a further status check.
                ans                 = card.RunCommand(cla, 0xC0, 0, 0, 0, ans.SW2, null);
                return ans.Data;
            }
            else
            {
                // ThrowSW always throws; the return after it is there only because the compiler
                // cannot see that.
                ans.ThrowSW(string.Format("Ошибка выполнения APDU команды: SW=0x{0:X4}", ans.GetSW()));
                return 0;
            }
        }
        /// <summary>
        /// Слово состояния ответа.
        /// </summary>
        public static int GetSW(this IAPDUAnswer ans)
        {
            // Example: SW1 0x6A and SW2 0x82 give 0x6A82.
            return ans.SW1 << 8 | ans.SW2;
        }
        /// <summary>
        /// Сравнение слова состояния ответа с ожидаемым.
        /// </summary>
        public static bool CompareSW(this IAPDUAnswer ans, int mask, int expected_sw)
        {
            // expected_sw itself is not masked, so it must be zero wherever mask is zero or the
            // comparison never succeeds.
            return ((ans.SW1 << 8 | ans.SW2) & mask) == expected_sw;
        }
        /// <summary>
        /// Генерация исключения по слову состояния ответа.
        /// </summary>
        public static bool ThrowSW(this IAPDUAnswer ans, string message)
        {
            // Declared as returning bool but always throws, attaching the status word to the
            // exception so callers can inspect SW.
            throw new NORBELIOCardException(message) { SW = ans.GetSW() };
        }
    }
}
