/*
 * Checks CNC against byte-edited temporary copies of the build's studio file: get_pulse_equ must
 * find moved data, fall back to defaults with one message box when nothing matches, and change
 * nothing on a short file, while SetInterPlot writes where the period was found. GenMCode's two
 * overloads are compared with a built text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class CncTests
    {
        /// <summary>
        /// A copy of the configuration file the build made, under studio/ in a new folder that
        /// becomes Program.EXE_PATH; change may alter its bytes.
        /// </summary>
        private static string Configuration(Func<byte[], byte[]> change)
        {
            string made = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "studio")).Single();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string path = Path.Combine(dir, "studio", Path.GetFileName(made));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, change(File.ReadAllBytes(made)));
            // Each call gets a fresh random folder, so edits never touch the build's copy or an
            // earlier test's file.
            Program.EXE_PATH = dir;
            return path;
        }

        private static void GetPulseEqu()
        {
            CNC.get_pulse_equ(ref CNC.pulse_equX, ref CNC.pulse_equY, ref CNC.pulse_equZ);
        }

        [Fact]
        public void GetPulseEqu_ReadsTheMadeFile_AndSetInterPlotWritesWhereThePeriodWasFound()
        {
            // The two copies moved 0x40 further on, so the period sits at 0x1840 + 0x40 + 0xA0.
            string path = Configuration(b =>
            {
                Array.Copy(b, 0x1840, b, 0x1880, 0xC0);
                Array.Clear(b, 0x1840, 0x40);
                return b;
            });
            GetPulseEqu();
            Assert.Equal(new[] { 0.001, 0.001, 0.0005, 0.002 }, new[] { CNC.pulse_equX, CNC.pulse_equY, CNC.pulse_equZ, CNC.interplot_period });

            Assert.True(CNC.SetInterPlot(0.004));
            // 0x1840 + 0x40 + 0xA0 = 0x1920, the period's offset in the moved copy.
            Assert.Equal(0.004, BitConverter.ToDouble(File.ReadAllBytes(path), 0x1840 + 0x40 + 0xA0));
            GetPulseEqu();
            Assert.Equal(0.004, CNC.interplot_period);
        }

        [Fact]
        public void GetPulseEqu_WithNoMatchingSlot_GoesBackToTheDefaults_AndAShortFileChangesNothing()
        {
            // Flipping the low bit of the byte at 0x18E8 leaves no slot matching, so one box is
            // answered and all four values take their defaults.
            Configuration(b => { b[0x1840 + 0xA8] ^= 1; return b; });
            CNC.pulse_equX = 1;
            Assert.Equal(1, Card.Answer(DialogResult.OK, GetPulseEqu));
            Assert.Equal(new[] { 0.003125, 0.003125, 0.003125, 0.0016 }, new[] { CNC.pulse_equX, CNC.pulse_equY, CNC.pulse_equZ, CNC.interplot_period });

            // Cut to 68999 bytes, the box still shows, but pulse_equX keeps its marker 1 and
            // SetInterPlot fails.
            Configuration(b => b.Take(68999).ToArray());
            CNC.pulse_equX = 1;
            Assert.Equal(1, Card.Answer(DialogResult.OK, GetPulseEqu));
            Assert.Equal(1, CNC.pulse_equX);
            Assert.False(CNC.SetInterPlot(0.004));
            // The CNC fields are static and shared with other tests, so the default X value is put
            // back.
            CNC.pulse_equX = 0.003125;
        }

        [Fact]
        public void GenMCode_OverloadsAgree_With16Or32BlocksAndTheParityBit()
        {
            const string zero = "M901 H2 P1\r\nM901 H0 P0\r\nM901 H1 P1\r\nM901 H2 P0\r\n";
            const string one = "M901 H2 P1\r\nM901 H0 P1\r\nM901 H1 P0\r\nM901 H2 P0\r\n";
            // op 0, data 3: bits 7 and 8, an even count, so parity bit 15 is set.
            // op 65, data 1: bits 0, 6 and 7, an odd count, so parity bit 31 is clear.
            foreach (var c in new[] { new { op = (byte)0, data = 3u, bits = 0x8180u, len = 16 }, new { op = (byte)65, data = 1u, bits = 0xC1u, len = 32 } })
            {
                // Op fills bits 0-6 and data starts at bit 7: op 65 gives bits 0 and 6, data 1
                // gives bit 7.
                CNC.GenMCode(c.op, c.data, out string text);
                Assert.Equal(text, CNC.GenMCode(c.op, c.data));
                // A zero group, then a one group, then one group per bit from bit 0 up; the groups
                // differ only in the P values of their H0 and H1 lines.
                string expected = zero + one + string.Concat(Enumerable.Range(0, c.len).Select(i => ((c.bits >> i) & 1) != 0 ? one : zero));
                Assert.Equal(expected, text);
            }
        }
    }
}
