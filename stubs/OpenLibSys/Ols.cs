// Stand-in for the OpenLibSys (WinRing0) library and the PCI motion-control card behind it, with
// only the members the program calls. One card (vendor 0x4348, device 0x5049, I/O BAR0 0xE001)
// answers on the PCI bus. Its register port (base + 136) takes each write at once, pairs the
// nibble writes into bytes and prints each whole frame it gets, in hex, on standard output; it
// sends the program the frames (hex, one a line) of the file named by CARD_FRAMES, if set. Its
// 93C46 EEPROM sits on the pins of base + 1 (CS bit 2, DI bit 3, SK bit 4) and base + 2 (DO bit 2),
// holds 64 words, erased at start, in memory only. Cpuid gives nothing (returns 0).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OpenLibSys
{
    public class Ols
    {
        private const uint CardBusDevFunc = (2 << 8) | (0 << 3) | 0;
        private const uint CardIds = (0x5049u << 16) | 0x4348u;
        private const uint IoSize = 256;

        private readonly object card = new object();
        private uint bar0 = 0xE001;

        private readonly Queue<byte> samples = new Queue<byte>();
        private readonly List<byte> frame = new List<byte>();
        private byte lowNibble;

        private readonly ushort[] eeprom = new ushort[64];
        private byte pins;
        private bool dataOut = true;
        private bool writeEnabled;
        private int state; // 0 wait for start bit, 1 op and address, 2 data in, 3 data out, 4 done
        private int bitCount;
        private uint shift;
        private int op;
        private int address;

        public Ols()
        {
            for (int i = 0; i < eeprom.Length; i++)
            {
                eeprom[i] = 0xFFFF;
            }
            string frames = Environment.GetEnvironmentVariable("CARD_FRAMES");
            if (!string.IsNullOrEmpty(frames))
            {
                foreach (string line in File.ReadAllLines(frames))
                {
                    string hex = line.Replace(" ", "").Trim();
                    for (int i = 0; i + 1 < hex.Length; i += 2)
                    {
                        byte b = Convert.ToByte(hex.Substring(i, 2), 16);
                        byte start = (byte)(i == 0 ? 1 : 0);
                        samples.Enqueue((byte)(((b & 0x0F) << 2) | start));
                        samples.Enqueue((byte)(((b & 0xF0) >> 2) | 2 | start));
                    }
                }
            }
        }

        public uint PciBusDevFunc(uint bus, uint dev, uint func)
        {
            return (bus << 8) | (dev << 3) | func;
        }

        public uint ReadPciConfigDword(uint pciAddress, byte regAddress)
        {
            if (pciAddress != CardBusDevFunc)
            {
                return 0xFFFFFFFF;
            }
            if (regAddress == 0x00)
            {
                return CardIds;
            }
            return regAddress == 0x10 ? bar0 : 0;
        }

        public void WritePciConfigDword(uint pciAddress, byte regAddress, uint value)
        {
            if (pciAddress == CardBusDevFunc && regAddress == 0x10)
            {
                bar0 = (value & ~(IoSize - 1)) | 1;
            }
        }

        public uint ReadIoPortDword(ushort port)
        {
            lock (card)
            {
                uint io = bar0 & 0xFFFC;
                if (port == io + 136)
                {
                    // Bit 7 clear: the last write was taken; bit 6 set with a sample in bits 5-0.
                    return samples.Count > 0 ? (uint)(0x40 | samples.Dequeue()) : 0;
                }
                if (port == io + 1)
                {
                    return pins;
                }
                if (port == io + 2)
                {
                    return dataOut ? 4u : 0u;
                }
                return 0xFFFFFFFF;
            }
        }

        public void WriteIoPortDword(ushort port, uint value)
        {
            lock (card)
            {
                uint io = bar0 & 0xFFFC;
                if (port == io + 136)
                {
                    TakeNibble((byte)(value & 0x3F));
                }
                else if (port == io + 1)
                {
                    SetPins((byte)value);
                }
            }
        }

        public uint Cpuid(uint index, ref uint eax, ref uint ebx, ref uint ecx, ref uint edx)
        {
            return 0;
        }

        private void TakeNibble(byte d)
        {
            byte nibble = (byte)((d >> 2) & 0x0F);
            if ((d & 0x02) == 0)
            {
                lowNibble = nibble;
                return;
            }
            if ((d & 0x01) != 0)
            {
                frame.Clear();
            }
            else if (frame.Count == 0)
            {
                return;
            }
            frame.Add((byte)(lowNibble | (nibble << 4)));
            if (frame.Count == 8)
            {
                StringBuilder line = new StringBuilder();
                foreach (byte b in frame)
                {
                    line.Append(line.Length == 0 ? "" : " ").Append(b.ToString("X2"));
                }
                Console.WriteLine(line.ToString());
                frame.Clear();
            }
        }

        private void SetPins(byte value)
        {
            bool csWas = (pins & 0x04) != 0, skWas = (pins & 0x10) != 0;
            pins = value;
            bool cs = (pins & 0x04) != 0, sk = (pins & 0x10) != 0, di = (pins & 0x08) != 0;
            if (!cs || !csWas)
            {
                // Selecting the chip starts a new command; writes finish at once, so DO says ready.
                state = 0;
                dataOut = true;
                return;
            }
            if (!sk || skWas)
            {
                return;
            }
            switch (state)
            {
                case 0:
                    if (di)
                    {
                        state = 1;
                        bitCount = 0;
                        shift = 0;
                    }
                    break;
                case 1:
                    shift = (shift << 1) | (di ? 1u : 0u);
                    if (++bitCount == 8)
                    {
                        op = (int)(shift >> 6);
                        address = (int)(shift & 0x3F);
                        Command();
                    }
                    break;
                case 2:
                    shift = (shift << 1) | (di ? 1u : 0u);
                    if (++bitCount == 16)
                    {
                        Store((ushort)shift);
                        state = 4;
                    }
                    break;
                case 3:
                    dataOut = bitCount < 16 && ((shift >> (15 - bitCount)) & 1) != 0;
                    bitCount++;
                    break;
            }
        }

        private void Command()
        {
            bitCount = 0;
            shift = 0;
            state = 4;
            if (op == 2)
            {
                // Read: a dummy 0, then the word most significant bit first, one bit a clock.
                shift = eeprom[address];
                dataOut = false;
                state = 3;
            }
            else if (op == 1 || (op == 0 && (address >> 4) == 1))
            {
                state = 2;
            }
            else if (op == 3)
            {
                Fill(address, address, 0xFFFF);
            }
            else if ((address >> 4) == 3)
            {
                writeEnabled = true;
            }
            else if ((address >> 4) == 0)
            {
                writeEnabled = false;
            }
            else
            {
                Fill(0, 63, 0xFFFF);
            }
        }

        private void Store(ushort data)
        {
            if (op == 1)
            {
                Fill(address, address, data);
            }
            else
            {
                Fill(0, 63, data);
            }
        }

        private void Fill(int first, int last, ushort value)
        {
            for (int i = first; writeEnabled && i <= last; i++)
            {
                eeprom[i] = value;
            }
        }
    }
}
