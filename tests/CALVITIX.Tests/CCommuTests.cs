/*
 * Drives CCommu and CmassFIFO directly, with no polling thread: samples fed to ISR_DATA must land
 * as whole frames in rxfifo slots, checkSum covers seven bytes from an index, a pending send stays
 * busy, and FIFO offsets wrap and stop when full or empty.
 */
using System.Collections.Generic;
using System.Linq;
using OpenLibSys;
using symetor;
using Xunit;

namespace CALVITIX.Tests
{
    public class CCommuTests
    {
        /// <summary>
        /// Samples as the card puts them on the register port: low then high nibble in bits 5-2,
        /// bit 1 on the high half, bit 0 on both halves of the first byte.
        /// </summary>
        private static IEnumerable<byte> Samples(params byte[] frame)
        {
            for (int i = 0; i < frame.Length; i++)
            {
                int start = i == 0 ? 1 : 0;
                // Example: 0xC8 becomes 0x21 (low nibble 8 as 0x20, plus bit 0), then 0x33 (nibble
                // C as 0x30, plus bits 1 and 0).
                yield return (byte)(((frame[i] & 0x0F) << 2) | start);
                yield return (byte)(((frame[i] & 0xF0) >> 2) | 2 | start);
            }
        }

        /// <summary>
        /// Checksum byte: 0xC8+0x06+0x80+0xE8+0x03 = 0x239, whose low byte is 0x39.
        /// </summary>
        private static readonly byte[] Frame = { 0xC8, 0x06, 0x80, 0xE8, 0x03, 0x00, 0x00, 0x39 };

        private static byte[] Slot(CmassFIFO fifo, int slot)
        {
            return fifo.myfifo.Skip(slot * 10).Take(8).ToArray();
        }

        [Fact]
        public void IsrData_RestartsOnAStartByte_AndTakesAHighHalfWithoutBit1AsANewLowHalf()
        {
            CCommu comm = new CCommu(new Ols());
            // The cut-short frame from 0xC9 is dropped at the next start byte, so only Frame
            // reaches slot 0.
            foreach (byte d in Samples(0xC9, 0x06, 0x80).Concat(Samples(Frame)))
                comm.ISR_DATA(d);
            Assert.Equal(1u, comm.rxfifo.inptr);
            Assert.Equal(Frame, Slot(comm.rxfifo, 0));

            // A stray low half (0x3C) before the frame's first low half is replaced by it.
            foreach (byte d in new byte[] { 0x3C }.Concat(Samples(Frame)))
                comm.ISR_DATA(d);
            Assert.Equal(2u, comm.rxfifo.inptr);
            Assert.Equal(Frame, Slot(comm.rxfifo, 1));
        }

        [Fact]
        public void CheckSum_ComparesTheLowByteOfTheSumFromTheIndex()
        {
            // From index 1, bytes 1 to 7 sum to 0x1C; from index 0 the sum is 0x11B, low byte
            // 0x1B.
            byte[] f = { 0xFF, 1, 2, 3, 4, 5, 6, 7, 0x1C };
            Assert.True(CCommu.checkSum(f, 1));
            Assert.False(CCommu.checkSum(f, 0));
            f[8] = 0x1D;
            Assert.False(CCommu.checkSum(f, 1));
        }

        [Fact]
        public void SendFrame_GivesZeroWhileTheLinkStaysBusy()
        {
            CCommu comm = new CCommu(new Ols());
            Assert.Equal(8, comm.SendFrameBlock(Frame, 5));
            Assert.Equal(0x39, comm.sbuf[7]);
            // Nothing drains sbuf here, so the blocking send gives up after 5 ms with 0 and the
            // non-blocking one returns 0 at once.
            Assert.Equal(0, comm.SendFrameBlock(Frame, 5));
            Assert.Equal(0, comm.SendFrameNoBlock(Frame));
        }

        [Fact]
        public void Fifo_FullEmptyAndWrap()
        {
            CmassFIFO fifo = new CmassFIFO(2, 10);
            Assert.Equal(-1, fifo.OutputOpenFifo());
            Assert.Equal(0, fifo.InputOpenFifo());
            fifo.InputCloseFifo();
            Assert.Equal(10, fifo.InputOpenFifo());
            fifo.InputCloseFifo();
            Assert.Equal(-1, fifo.InputOpenFifo());

            Assert.Equal(0, fifo.OutputOpenFifo());
            fifo.OutputCloseFifo();
            // Input wraps to the freed slot 0; that slot is never closed, so after slot 10 is
            // read, output finds nothing.
            Assert.Equal(0, fifo.InputOpenFifo());
            Assert.Equal(10, fifo.OutputOpenFifo());
            fifo.OutputCloseFifo();
            Assert.Equal(-1, fifo.OutputOpenFifo());
        }
    }
}
