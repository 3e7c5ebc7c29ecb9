/*
 * Tests NKMDeviceSTMF103 over a UART port from StandIn.Device, whose arguments make the other end
 * fail, fault, stay silent or send a bad check byte. Each test opens the device through Open. It
 * then checks either a normal power-up with two module commands, or the exception and message a
 * faulty answer produces.
 */
using System;
using Xunit;

namespace privedex.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Open is called here, so every test starts with an opened device that its using block
        /// disposes.
        /// </summary>
        private static NKMDeviceSTMF103 Open(StandIn standIn)
        {
            var device = new NKMDeviceSTMF103(standIn.Port, 115200) { Bitrate = 115200, InterfaceType = NKMCommunicationType.UART };
            device.Open();
            return device;
        }

        [Fact]
        public void OpensPowersUpAndExecutesModuleCommands()
        {
            using (var standIn = StandIn.Device())
            using (var device = Open(standIn))
            {
                Assert.True(device.IsReady);
                device.PowerUp();
                Assert.True(device.IsPoweredOn);
                var status = device.ExecuteCommand(NKMCommandType.STATUS, 0);
                Assert.Equal(0, status.ResponceCode);
                // ResponceData[0, 2] is the first two bytes of the STATUS reply.
                Assert.Equal("071F", status.ResponceData[0, 2].ToHexString());
                var certificate = device.ExecuteCommand(NKMCommandType.GET_CERTIFICATE, "00");
                // The certificate reply starts with 0x30, the DER SEQUENCE tag that begins an
                // X.509 certificate.
                Assert.Equal(0x30, certificate.ResponceData[0]);
            }
        }

        [Fact]
        public void AdapterErrorCodeBecomesItsMessage()
        {
            using (var standIn = StandIn.Device("--fail C4:43"))
            using (var device = Open(standIn))
            {
                // An adapter error code surfaces as a plain Exception with its message;
                // Assert.Throws requires exactly that type, not a subclass.
                var ex = Assert.Throws<Exception>(() => device.ExecuteCommand(NKMCommandType.STATUS, 0, 2000));
                Assert.Equal("C[32]-308-STMF103-Ошибка чтения данных с устройства", ex.Message);
            }
        }

        [Fact]
        public void PowerUpGivesUpAndPowersOffWhenStatusKeepsFailing()
        {
            using (var standIn = StandIn.Device("--fault status"))
            using (var device = Open(standIn))
            {
                // When STATUS keeps failing, PowerUp gives up with a hardware-failure message and
                // powers the module off. That is why the next STATUS gets no answer at all.
                var ex = Assert.Throws<Exception>(() => device.PowerUp());
                Assert.Equal("301-Отказ комплектующих элементов РНПАК", ex.Message);
                ex = Assert.Throws<Exception>(() => device.ExecuteCommand(NKMCommandType.STATUS, 0, 2000));
                Assert.Equal("C[32]-308-STMF103-Устройство не отвечает", ex.Message);
            }
        }

        [Fact]
        public void WrongCheckByteIsAnError()
        {
            using (var standIn = StandIn.Device("--bad-check C4"))
            using (var device = Open(standIn))
            {
                // A bad check byte raises STMF103Exception itself, a different type from the plain
                // Exception the adapter error code gives above.
                var ex = Assert.Throws<STMF103Exception>(() => device.ExecuteCommand(NKMCommandType.STATUS, 0, 2000));
                Assert.Contains("контрольной суммы", ex.Message);
            }
        }

        [Fact]
        public void NoAnswerWithinTheTimeoutIsAnError()
        {
            using (var standIn = StandIn.Device("--silent C4"))
            using (var device = Open(standIn))
            {
                var started = DateTime.Now;
                Assert.Throws<TimeoutException>(() => device.ExecuteCommand(NKMCommandType.STATUS, 0, 300));
                // The lower bound shows the whole 300 ms is waited before TimeoutException; the
                // upper bound leaves room for a slow machine.
                Assert.InRange((DateTime.Now - started).TotalMilliseconds, 300, 5000);
            }
        }
    }
}
