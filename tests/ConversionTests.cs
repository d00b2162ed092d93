/*
 * Checks the static conversion helpers of Calc, BasicOptions and SerialPortBase against fixed
 * inputs. Each assertion pins one edge case: sign handling, truncation, padding, separators or
 * check bytes.
 */
using System;
using System.Text;
using WelriNex.Function;
using WelriNex.Protocal;
using Xunit;

namespace WelriNex.Tests
{
    /// <summary>
    /// Number, hex, IP and Base64 conversions and checks, with the examples their comments give.
    /// </summary>
    public class ConversionTests
    {
        [Fact]
        public void NegativeNumbersAndHexText()
        {
            // Negative values come out as 16-bit two's complement hex, so -256 is FF00; a positive
            // value yields an empty string.
            Assert.Equal("FFFF", Calc.NegativeToHexString(-1));
            Assert.Equal("FF00", Calc.NegativeToHexString(-256));
            Assert.Equal("", Calc.NegativeToHexString(5));

            // One byte is read as signed; a non-negative result is reported as 0, as "7F" shows.
            Assert.Equal(-1, Calc.HexStringToNegative("FF"));
            Assert.Equal(-128, Calc.HexStringToNegative("80"));
            Assert.Equal(0, Calc.HexStringToNegative("7F"));

            // The first argument is the high byte and the second the low, each its own byte. So
            // "F","FF" is 0x0FFF, positive, hence 0, while "80","0" is 0x8000, which is -32768.
            Assert.Equal(-1, Calc.HexStringToNegative("FF", "FF"));
            Assert.Equal(-256, Calc.HexStringToNegative("FF", "00"));
            Assert.Equal(-32768, Calc.HexStringToNegative("80", "0"));
            Assert.Equal(0, Calc.HexStringToNegative("00", "80"));
            Assert.Equal(0, Calc.HexStringToNegative("F", "FF"));
        }

        [Fact]
        public void NumbersSplitIntoBigEndianBytes()
        {
            // The two-byte form keeps only the low 16 bits, so 0x12345 gives 23 45; the long
            // overload gives four bytes.
            Assert.Equal(new byte[] { 0x12, 0x34 }, Calc.HexStringToByte(0x1234));
            Assert.Equal(new byte[] { 0x23, 0x45 }, Calc.HexStringToByte(0x12345));
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, Calc.HexToByteThree(0x123456));
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, Calc.HexToByteFour(0x12345678));
            Assert.Equal(new byte[] { 0x00, 0x00, 0x1A, 0x2B }, Calc.HexStringToByte(0x1A2BL));
        }

        [Fact]
        public void BytesToNumberText()
        {
            // The argument bytes are read big-endian as a signed number and printed in decimal: 01
            // 02 is 0x0102, which is 258, and four FF bytes are -1. The array overload instead
            // prints two hex digits per byte.
            Assert.Equal("258", Calc.ByteToHexString(0x01, 0x02));
            Assert.Equal("-1", Calc.ByteToHexString(0xFF, 0xFF, 0xFF, 0xFF));
            Assert.Equal("256", Calc.ByteToHexString(0x00, 0x00, 0x01, 0x00));
            Assert.Equal("6F0069", Calc.ByteToHexString(new byte[] { 0x6F, 0x00, 0x69 }));
            Assert.Equal("", Calc.ByteToHexString(null));
        }

        [Fact]
        public void DigitPairsToBytes()
        {
            // StringToByte takes digit pairs as decimal values, not hex. HexTenStringToFiveByte
            // left-pads to ten hex digits, so "123" becomes 00 00 00 01 23.
            Assert.Equal(new byte[] { 12, 34, 56, 78 }, Calc.StringToByte("12345678"));
            Assert.Equal(new byte[] { 0, 0, 0, 0x01, 0x23 }, Calc.HexTenStringToFiveByte("123"));
            Assert.Equal(new byte[] { 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }, Calc.HexTenStringToFiveByte("1A2B3C4D5E"));
        }

        [Fact]
        public void NumberIpAndPortChecks()
        {
            Assert.True(Calc.IsNumber("0123"));
            Assert.False(Calc.IsNumber("12a"));
            // An empty string counts as a number.
            Assert.True(Calc.IsNumber(""));

            // A leading-zero octet such as "01" passes; an octet of 256 fails.
            Assert.True(Calc.CheckIPandPort("192.168.01.20", "10006"));
            Assert.False(Calc.CheckIPandPort("256.1.1.1", "10006"));
            Assert.False(Calc.CheckIPandPort("192.168.1.20", "port"));
            Assert.False(Calc.CheckIPandPort("", "10006"));

            Assert.True(Calc.CheckSMandDG("255.255.255.0", "192.168.1.1"));
            Assert.False(Calc.CheckSMandDG("255.255.255", "192.168.1.1"));
            Assert.False(Calc.CheckSMandDG("255.255.255.0", null));
        }

        [Fact]
        public void Base64AndHexText()
        {
            Assert.Equal("MTIzNA==", Calc.Encrypt("1234"));
            Assert.Equal("1234", Calc.Decrypt("MTIzNA=="));
            // Decrypt is plain Base64 decoding, so invalid text throws instead of returning a
            // value.
            Assert.Throws<FormatException>(() => Calc.Decrypt("not Base64!"));

            // Each byte is two upper-case digits followed by a space, including the last. The lone
            // trailing digit "6" adds no byte.
            Assert.Equal("6F 00 ", Calc.BytesToHexStr(new byte[] { 0x6F, 0x00 }));
            Assert.Equal(new byte[] { 0x6F, 0x00 }, Calc.HexStrToBytes("6F 00 6"));

            // 6 is binary 110, so bit 1 is 1 and bit 0 is 0; index 32 on the value 1 still yields
            // 1.
            Assert.Equal(1, Calc.GetIntegerSomeBit(6, 1));
            Assert.Equal(0, Calc.GetIntegerSomeBit(6, 0));
            Assert.Equal(1, Calc.GetIntegerSomeBit(1, 32));
        }

        [Fact]
        public void IpTextNumbersAndBytes()
        {
            // The first octet is the high byte: C0 A8 01 14 is 192.168.1.20.
            Assert.Equal("192.168.1.20", BasicOptions.Int2IP(0xC0A80114));
            Assert.Equal(0xC0A80114, BasicOptions.IP2Int("192.168.1.20"));
            byte[] ip = { 10, 0, 0, 254, 9 };
            // Only the first four bytes are used; the fifth is ignored.
            Assert.Equal("10.0.0.254", BasicOptions.ByteArray2IP(ref ip));

            byte[] bytes;
            Assert.True(BasicOptions.IP2Byte("192.168.1.20", out bytes));
            Assert.Equal(new byte[] { 192, 168, 1, 20 }, bytes);
            // A failed parse still leaves the octets it read, with the rest 0.
            Assert.False(BasicOptions.IP2Byte("1.2.3", out bytes));
            Assert.Equal(new byte[] { 1, 2, 3, 0 }, bytes);
            Assert.False(BasicOptions.IP2Byte("1.2.300.4", out bytes));

            Assert.True(BasicOptions.checkIP("192.168.1.20"));
            // IPv6 text is accepted as well.
            Assert.True(BasicOptions.checkIP("::1"));
            Assert.False(BasicOptions.checkIP("1.2.x.4"));
            Assert.False(BasicOptions.checkIP(null));
        }

        [Fact]
        public void HexTextAndFrameChecks()
        {
            // A single digit such as "1" is read as 01.
            Assert.Equal(new byte[] { 0x5A, 0xA5, 0x01 }, BasicOptions.strToToHexByte("5A A5 01"));
            Assert.Equal(new byte[] { 0x5A, 0xA5, 0x01 }, BasicOptions.strToToHexByte("5A A5 1"));
            // Hex digits are lower case without padding, so the newline becomes "a".
            Assert.Equal("41-42-a-", BasicOptions.StringToHexString("AB\n", Encoding.ASCII, "-"));

            // Bytes are summed modulo 256: 5A + A5 = FF.
            Assert.Equal(0xFF, SerialPortBase.GetCS(new byte[] { 0x5A, 0xA5 }));
            // Sums every byte but the last: 5A+A5+01+18+01 = 0x119, whose low byte is 19. A lone
            // byte has nothing before it, which gives 0.
            Assert.Equal(0x19, SerialPortBase.GetCheck(new byte[] { 0x5A, 0xA5, 0x01, 0x18, 0x01, 0x00 }));
            Assert.Equal(0x00, SerialPortBase.GetCheck(new byte[] { 0x5A }));
        }
    }
}
