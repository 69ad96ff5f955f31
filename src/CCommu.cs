/*
 * Drives a PCI card through one I/O port register, reached through the OpenLibSys driver object,
 * and defines the byte codes of the card's command protocol. The constructor scans PCI
 * configuration space for the card and derives the register address from its BAR0. A thread
 * running MyCommuFunc then polls that register. Incoming 6-bit symbols go to ISR_DATA, which pairs
 * them into bytes and collects 8-byte frames into rxfifo. SendPCISR pushes out the frame that
 * SendFrameNoBlock or SendFrameBlock placed in sbuf, one nibble per poll, and the volatile fields
 * shared by callers and the polling thread carry that hand-off.
 */
namespace symetor {
    public class CCommu {
        private OpenLibSys.Ols ols;

        /// <summary>
        /// Compared with the low 16 bits (vendor) and high 16 bits (device) of configuration dword
        /// 0 during the constructor's scan.
        /// </summary>
        public uint PCI_NC_VENDER = 0x4348;		// constant for comparing PCI devices
        public uint PCI_NC_DEV =0x5049;			// constant for comparing PCI devices
        /// <summary>
        /// Configuration-space offset of BAR0, read to get the card's I/O base.
        /// </summary>
        public byte PCI_NC_BAR0 = 0x10;			// constant for comparing PCI devices

        /// <summary>
        /// Added to the I/O base to give hxio_reg_address, the one port that MyCommuFunc reads and
        /// SendPCISR writes.
        /// </summary>
        public byte HX_IO_OFFSET = 136;			// Offset HX_IO Register BASEADDRESS
        public uint HX_IO_WAIT = 1000;	//(0.01 ms)	// Minimum Write-Read Time

        /// <summary>
        /// Masks for the dword read from the register: bit 6 set means a new inbound symbol sits in
        /// bits 0-5, and bit 7 clear means the card can take the next outbound symbol.
        /// </summary>
        public byte HX_IO_REC_UPVALID = 0x40;	// BIT6 = input data Valid
        public byte HX_IO_REC_DATAVALID = 0x3F;	// bit5-0 = output data
        public byte HX_IO_REC_DOWNVALID = 0x80;	// BIT7 = output data valid

        // command module =============================================================
        public const byte PC_MATCH_ID = 0x0B;
        /// <summary>
        /// PC_DISMATCH_CMD and INS_BAN_NC share 0x57, and PC_MATCH_ID and INS_ALLOW_NC share 0x0B,
        /// so these codes cannot be told apart by value alone.
        /// </summary>
        public const byte PC_DISMATCH_CMD = 0x57;			//on
        public const byte INS_BAN_NC = 0x57;				//on
        public const byte INS_ALLOW_NC = 0x0B;			//on
        public const byte INS_BAN_C46 = 0x47;				//on
        public const byte INS_ALLOW_C46 = 0x46;			//on

        public const byte INS_BAN_ACK = 0xA5;

        public const byte M_SET_PORT_L			= 0x00;	// Set bits that come from the original port to 0 according to the value in the SETTING_REG.
        public const byte M_SET_PORT_H			= 0x01;	// Set bits of the original port to 1 according to the value in the SETTING_REG.
        public const byte M_WAIT_PORT_H			= 0x02;	// Wait until the port corresponding to the value in the SETTING_REG is 1.
        public const byte M_WAIT_PORT_L			= 0x03;	// Wait until the port corresponding to the value in the SETTING_REG is 0.
        public const byte M_SET_HKIO			= 0x04;	// Set the port according to the value in the SETTING_REG.
        public const byte M_SET_DINAMIC_SPEED	= 0x05;	// Set speed S_REG1 [11:0] = deta_t
        public const byte M_GET_PULSE_CNT		= 0x06;	// Output X, Y, Z, E accumulated pulse count
        public const byte M_CLR_PULSE_CNT		= 0x07;	// Clear X, Y, Z, E cumulative pulse count
        public const byte M_CLR_IOWAIT			= 0x08;	// Clear the control register and end waiting for the port
        public const byte M_REQ_PAUSE			= 0x09;	// Suspend until this command is called again.
        public const byte M_CLR_DYNAMIC_ACC		= 0x0A;	// Clear dynamic acc
        public const byte M_MOTION_FRAME_0		= 0x0B;	// motion frame
        public const byte M_MOTION_FRAME_1		= 0x0C;	// motion frame
        public const byte M_INTERPLOT_FUN		= 0x0D;	// interplot func on
        public const byte M_FAST_WAIT_IO_H		= 0x0E;	// Wait IO = 1   (Fast)
        public const byte M_FAST_WAIT_IO_L		= 0x0F;	// Wait IO = 0   (Fast)
        public const byte M_FAST_WAIT_IO_PUL	= 0x10;	// Wait IO = 1/0 (Fast) (Until pulse)
        public const byte M_RENEW_DYNAMIC_ACC	= 0x11;	// Renew dynamic acc
        public const byte M_FAST_WAIT_IO_CL		= 0x14;	// Wait IO = 0   (Fast) : to clear

        public const byte M_SET_XPULSE			= 0x41;		// X pulse
        public const byte M_SET_YPULSE			= 0x42;		// Y pulse
        public const byte M_SET_ZPULSE			= 0x43;		// Z pulse
        public const byte M_SET_EPULSE			= 0x44;		// E pulse
        public const byte M_SET_PERIOD			= 0x45;		// 发送两个脉冲的时间间隔
        public const byte M_SET_INTER_CCR		= 0x46;		// constant length interpolation
        public const byte M_SET_INTER_DLY		= 0x47;		// delay after set port before sending pulse
        public const byte M_SET_INTERPLOT_PORT	= 0x48;		// interplot_caller
        public const byte M_SET_PORT_PULSE_CCR	= 0x49;		// set port while pulse
        public const byte M_SET_PORT_PULSE_CNT	= 0x4A;		// count pulses
        public const byte M_SET_DYNAMIC_X		= 0x4B;		// dynamic accuracy x
        public const byte M_SET_DYNAMIC_Y		= 0x4C;		// dynamic accuracy y
        public const byte M_SET_DYNAMIC_Z		= 0x4D;		// dynamic accuracy z
        public const byte M_SET_DYNAMIC_E		= 0x4E;		// dynamic accuracy e

        /// <summary>
        /// Result codes; the command codes below are plain constants with no logic of their own in
        /// this class.
        /// </summary>
        public const byte SETTING_OK = 0x01;
        public const byte SETTING_FAIL = 0x02;
        public const byte SETTING_NO = 0x03;

        public const byte READ_SERVO_REG = 1;
        public const byte WRITE_SERVO_REG = 2;
        public const byte ANSWER = 3;
        public const byte MSGREPORT = 4;
        public const byte WRITE_READ = 5;
        public const byte BOARD_ACK = 6;

        public const ushort BROADCAST_BUSADDR = 1000;

        public const ushort MASTER_PC_BUSADDR = 0x8001;
        public const ushort MASTER_BLE_BUSADDR = 0x8002;
        public const ushort REMOTE_BUSADDR = 0x8005;
        public const ushort HK_BUSADDR = 0x8006;

        public const byte GET_DEV_VOLT = 0x81;
        public const byte SEND_DEV_VOLT = 0x82;
        public const byte RESERVED3 = 0x83;
        public const byte RESERVED4 = 0x84;
        public const byte GET_DEV_UID = 0x85;
        public const byte SEND_DEV_UID = 0x86;
        public const byte GET_RUN_TIME = 0x87;
        public const byte SEND_RUN_TIME = 0x88;
        public const byte GET_DEV_PARAM = 0x89;
        public const byte SEND_DEV_PARAM = 0x8A;
        public const byte GET_DEV_STATUS = 0x8B;
        public const byte SEND_DEV_STATUS = 0x8C;
        public const byte CLE_ERR_CNT = 0x8D;
        public const byte GET_ERR_STATUS = 0x8E;
        public const byte SEND_ERR_STATUS = 0x8F;
        public const byte GET_DEV_NUM = 0x90;
        public const byte SEND_DEV_NUM = 0x91;
        public const byte GET_ODEV_LIST = 0x92;
        public const byte GET_IDEV_LIST = 0x93;
        public const byte SEND_ODEV_LIST = 0x94;
        public const byte SEND_IDEV_LIST = 0x95;

        public const byte SET_OADDR_MAP = 0x96;
        public const byte SET_IADDR_MAP = 0x97;
        public const byte CLR_IOADDR_MAP = 0x98;
        public const byte CLR_IOWAIT_MAP = 0x99;

        public const byte TEST_IS_OK = 0x9A;
        public const byte THIS_IS_OK = 0x9B;

        public const byte CMD_ERASE = 0x9C;
        public const byte CMD_SAVE = 0x9D;
        public const byte CMD_RECOVER = 0x9E;
        public const byte CMD_REBOOT = 0x9F;
        public const byte SET_ENCRYPT_EN = 0xA0;
        public const byte SET_ENCRYPT_LIMIT = 0xA1;
        public const byte SET_ENCRYPT_CNT = 0xA2;

        public const byte CMD_IF_SENDIO = 0xA3;
        public const byte SET_WORK_MOD = 0xA4;
        public const byte SET_BUF_SIZE = 0xA5;
        public const byte SET_EXTRA_DLY = 0xA6;
        public const byte RESERVED1 = 0xA7;
        public const byte SET_PERIOD = 0xA8;
        public const byte SET_SIGNAL_WAIT = 0xA9;

        public const byte GET_PULSE_CNT = 0xAA;
        public const byte SET_PULSE_X = 0xAB;
        public const byte SET_PULSE_Y = 0xAC;
        public const byte SET_PULSE_Z = 0xAD;
        public const byte SET_PULSE_E = 0xAE;
        public const byte SEND_PULSE_CNT = 0xAF;

        public const byte SEND_KEYS = 0xB0;
        public const byte SET_IO = 0xB1;
        public const byte GET_IO = 0xB2;
        public const byte SEND_IO = 0xB3;
        public const byte SET_IO_INIT = 0xB4;
        public const byte SET_SPEED = 0xB5;
        public const byte SEND_MOTION_FRAME = 0xB6;
        public const byte RESERVED2 = 0xB7;
        public const byte SEND_MOTION_PTR = 0xB8;
        public const byte RESERVED5 = 0xB9;
        public const byte SET_TEST_PULSE = 0xBA;
        public const byte SET_SIGNAL_MOD = 0xBB;
        public const byte SET_SIGNAL_MODAF = 0xBC;

        public const byte SEND_CMD_PC = 0xBD;
        public const byte SET_DYNAMIC_MODE = 0xBE;
        public const byte SET_DYNAMIC_X = 0xBF;
        public const byte SET_DYNAMIC_Y = 0xC0;
        public const byte SET_DYNAMIC_Z = 0xC1;
        public const byte SET_DYNAMIC_E = 0xC2;
        public const byte CLR_DYNAMIC_ACC = 0xC3;
        public const byte GET_DYNAMIC_XACC = 0xC4;
        public const byte GET_DYNAMIC_YACC = 0xC5;
        public const byte GET_DYNAMIC_ZACC = 0xC6;
        public const byte GET_DYNAMIC_EACC = 0xC7;
        public const byte SEND_DYNAMIC_XACC = 0xC8;
        public const byte SEND_DYNAMIC_YACC = 0xC9;
        public const byte SEND_DYNAMIC_ZACC = 0xCA;
        public const byte SEND_DYNAMIC_EACC = 0xCB;

        public const byte SET_SPINDLE_MOD = 0xCC;
        public const byte SET_SP_PWM = 0xCD;
        public const byte SET_SP_CMD = 0xCE;
        public const byte SET_SP_ACC1 = 0xCF;
        public const byte SET_SP_ACC2 = 0xD0;
        public const byte SET_AUTO_ADC = 0xD1;
        public const byte SET_BLE_PARAM = 0xD2;
        public const byte SET_RF_PARAM = 0xD3;
        public const byte SET_RF_CH = 0xD4;

        public const byte SET_PORT_LOGIC = 0xD5;
        public const byte WAIT_PORT_LOGIC = 0xD6;
        public const byte IOWAIT_REQ_PAUSE_LOGIC = 0xD7;
        public const byte CMD_FAST_WAIT_IO = 0xD8;
        public const byte RESERVED6 = 0xD9;
        public const byte SET_PORT_PULSE_CCR = 0xDA;
        public const byte SET_PORT_PULSE_CNT = 0xDB;

        public const byte INTERPLOT_FUN = 0xDC;
        public const byte SET_INTERPLOT_PORT = 0xDD;	// interplot_caller
        public const byte SET_INTER_CCR = 0xDE;			// constant length interpolation
        public const byte SET_INTER_DLY = 0xDF;			// delay after set port before sending pulse

        public const byte SET_REV_BYTES1 = 0xE0;
        public const byte SET_REV_BYTE2 = 0xE1;
        public const byte SET_STOP_MODE = 0xE2;
        public const byte SEND_WHEEL = 0xE3;
        public const byte SEND_WHEEL_L = 0xE4;
        public const byte SET_WHEEL_MODE = 0xE5;
        public const byte CLR_ALL_CNT = 0xEA;
        public const byte REPORT_UNKNOWN = 0xFE;

        // ==================================================================
        public const byte PC_PAUSE = 0x01;
        public const byte PC_RERUN = 0x02;
        public const byte PC_STOP = 0x03;
        public const byte PC_RUN = 0x04;
        public const byte PC_IN_WAIT = 0x05;
        public const byte PC_LEAVE_WAIT = 0x06;

        public const byte KEY_PRESSED = 0x01;
        public const byte KEY_LOOSE = 0x00;
        public const byte KEY_X_P = 0x1E;
        public const byte KEY_X_M = 0x1F;
        public const byte KEY_Y_P = 0x20;
        public const byte KEY_Y_M = 0x21;
        public const byte KEY_Z_P = 0x22;
        public const byte KEY_Z_M = 0x23;
        public const byte KEY_E_P = 0x24;
        public const byte KEY_E_M = 0x25;

        public const byte KEY_GB_LOOSE = 0x26;

        public const byte KEY_RY1_ON = 0x27;
        public const byte KEY_RY2_ON = 0x28;
        public const byte KEY_RY3_ON = 0x29;
        public const byte KEY_RY4_ON = 0x2A;
        public const byte KEY_RY5_ON = 0x2B;
        public const byte KEY_RY6_ON = 0x2C;
        public const byte KEY_RY7_ON = 0x2D;
        public const byte KEY_RY8_ON = 0x2E;
        public const byte KEY_RY9_ON = 0x2F;
        public const byte KEY_RY10_ON = 0x30;

        public const byte KEY_RY1_OFF = 0x31;
        public const byte KEY_RY2_OFF = 0x32;
        public const byte KEY_RY3_OFF = 0x33;
        public const byte KEY_RY4_OFF = 0x34;
        public const byte KEY_RY5_OFF = 0x35;
        public const byte KEY_RY6_OFF = 0x36;
        public const byte KEY_RY7_OFF = 0x37;
        public const byte KEY_RY8_OFF = 0x38;
        public const byte KEY_RY9_OFF = 0x39;
        public const byte KEY_RY10_OFF = 0x3A;

        public const byte KEY_RY1_TG = 0x3B;
        public const byte KEY_RY2_TG = 0x3C;
        public const byte KEY_RY3_TG = 0x3D;
        public const byte KEY_RY4_TG = 0x3E;
        public const byte KEY_RY5_TG = 0x3F;
        public const byte KEY_RY6_TG = 0x40;
        public const byte KEY_RY7_TG = 0x41;
        public const byte KEY_RY8_TG = 0x42;
        public const byte KEY_RY9_TG = 0x43;
        public const byte KEY_RY10_TG = 0x44;

        public const byte KEY_START_RUN = 0x45;
        public const byte KEY_PAUSE = 0x46;
        public const byte KEY_STOP = 0x47;
        public const byte KEY_CONTINUE = 0x48;
        public const byte KEY_ZERO = 0x49;
        public const byte KEY_MACH_ZERO = 0x4A;
        public const byte KEY_FORCE_STOP = 0x4B;
        public const byte KEY_RUN = 0x4C;

        public const byte KEY_01_SET = 0x4D;
        public const byte KEY_05_SET = 0x4E;
        public const byte KEY_10_SET = 0x4F;
        public const byte KEY_10_PERCENT = 0x50;
        public const byte KEY_50_PERCENT = 0x51;
        public const byte KEY_100_PERCENT = 0x52;

        public const byte KEY_MOTOR1_ON = 0x53;
        public const byte KEY_MOTOR2_ON = 0x54;
        public const byte KEY_MOTOR3_ON = 0x55;
        public const byte KEY_MOTOR4_ON = 0x56;

        public const byte KEY_MOTOR1_OFF = 0x57;
        public const byte KEY_MOTOR2_OFF = 0x58;
        public const byte KEY_MOTOR3_OFF = 0x59;
        public const byte KEY_MOTOR4_OFF = 0x5A;

        public const byte KEY_MOTOR1_TG = 0x5B;
        public const byte KEY_MOTOR2_TG = 0x5C;
        public const byte KEY_MOTOR3_TG = 0x5D;
        public const byte KEY_MOTOR4_TG = 0x5E;

        public const byte KEY_RECORD = 0x5F;
        public const byte KEY_RECORD_EXIT = 0x60;

        public const byte KEY_Y = 0x05;
        public const byte KEY_X = 0x06;
        public const byte KEY_B = 0x07;
        public const byte KEY_A = 0x08;
        public const byte KEY_START = 0x09;
        public const byte KEY_BACK = 0x0A;
        public const byte KEY_DIR_TOP = 0x0B;
        public const byte KEY_DIR_RIGHT = 0x0C;
        public const byte KEY_DIR_LEFT = 0x0D;
        public const byte KEY_DIR_BOTTOM = 0x0E;
        public const byte KEY_SIDE_LEFT = 0x0F;
        public const byte KEY_SIDE_RIGHT = 0x10;
        public const byte RKB_MID = 0x11;
        public const byte RKA_MID = 0x12;
        public const byte RKB_UP = 0x13;
        public const byte RKB_RIGHT = 0x14;
        public const byte RKB_LEFT = 0x15;
        public const byte RKB_DOWN = 0x16;
        public const byte RKA_UP = 0x17;
        public const byte RKA_RIGHT = 0x18;
        public const byte RKA_LEFT = 0x19;
        public const byte RKA_DOWN = 0x1A;
        public const byte SIDE_LT = 0x1B;
        public const byte SIDE_RT = 0x1C;

        /// <summary>
        /// hxio_address keeps the masked BAR0 of the matched card. hxio_reg_address stays 0 when no
        /// card matches, and MyCommuFunc treats 0 as no card and skips all port access.
        /// </summary>
        public uint hxio_address = 0xFFFF;
        public ushort hxio_reg_address = 0;

        /// <summary>
        /// Filled by ISR_DATA with complete 8-byte frames through InputOpenFifo/InputCloseFifo; it
        /// is public so other code can read the frames.
        /// </summary>
        public CmassFIFO rxfifo = new CmassFIFO(100000, COMM_BUF_SIZE);
        /// <summary>
        /// A frame is 7 data bytes plus a checksum byte equal to their sum modulo 256, as built by
        /// GetSumByte and tested by checkSum.
        /// </summary>
        private const byte PC_FRAME_TOTAL_LEN = 8;
        private const ushort COMM_BUF_SIZE = 10;

        public CCommu(OpenLibSys.Ols iols) {
            ols = iols;

            // Starts idle, so the polling thread sends nothing until a SendFrame method fills
            // sbuf.
            InPCSending = false;
            PCSendingPtr = 0;
            HalfPtr = 0;

            // 25 bytes are allocated, but the send path only uses the first PC_FRAME_TOTAL_LEN of
            // them.
            sbuf = new byte[PC_FRAME_TOTAL_LEN * 2 + 9];
            {
                uint bus, val;
                // Scans buses 0 to 128 inclusive, 32 devices and 8 functions each. Every match
                // overwrites the addresses, so if several functions match, the last one scanned
                // wins.
                for (uint i = 0; i <= 128; i++) {
                    for (uint j = 0; j < 32; j++) {
                        for (uint k = 0; k < 8; k++) {
                            bus = ols.PciBusDevFunc(i, j, k);
                            val = ols.ReadPciConfigDword(bus, 0);

                            // Vendor values 0xFFFF and 0 mark empty slots and are skipped before
                            // the IDs are compared.
                            if ((val & 0xFFFF) != 0xFFFF && (val & 0xFFFF) != 0 &&
                                (val & 0xFFFF) == this.PCI_NC_VENDER && ((val >> 16) & 0xFFFF) == this.PCI_NC_DEV) {
                                // BAR0 is saved before the all-ones write so that the write at the
                                // next step can restore it. There is a 10 ms pause before each
                                // configuration write.
                                hxio_address = ols.ReadPciConfigDword(bus, PCI_NC_BAR0);

								System.Threading.Thread.Sleep(10);
                                ols.WritePciConfigDword(bus, PCI_NC_BAR0, 0xFFFFFFFF);
								System.Threading.Thread.Sleep(10);
                                ols.WritePciConfigDword(bus, PCI_NC_BAR0, this.hxio_address);

                                // Clears bit 0, which in an I/O BAR flags I/O space and is not
                                // part of the address, and keeps only 16 bits for the x86 port
                                // space. Example: BAR0 0xE001 gives base 0xE000 and register
                                // 0xE088 (0xE000 + 136).
                                hxio_address &= 0xFFFE;
                                hxio_reg_address = (ushort)(this.hxio_address + this.HX_IO_OFFSET);
                            }
                        }
                    }
                }
            }

            return;
        }
        ~CCommu() { return; }
        /// <summary>
        /// Shared with the polling thread; callers fill sbuf and reset the pointers first, then set
        /// InPCSending, which SendPCISR checks before reading the rest.
        /// </summary>
        public volatile bool InPCSending;
        public volatile ushort PCSendingPtr;
        public volatile ushort HalfPtr;
        public volatile byte[] sbuf;
        /// <summary>
        /// Read by MyCommuFunc on each pass, so ExitCommuLoop stops the loop after the current
        /// pass.
        /// </summary>
        public volatile bool Exitf;
        public void ExitCommuLoop() { Exitf = true; return; }
        public void EnCommuLoop() { Exitf = false; return; }

        /// <summary>
        /// 0xFFFF never equals a 6-bit symbol, so the first symbol received is always accepted.
        /// </summary>
        private ushort lastdata = 0xFFFF;

        /// <summary>
        /// Clears Exitf before creating the thread so that an earlier ExitCommuLoop does not end
        /// the new loop at once. The thread is returned unstarted and the caller must call Start.
        /// </summary>
        public System.Threading.Thread CreatComThd() {
            EnCommuLoop();
            return new System.Threading.Thread(MyCommuFunc);
        }

        /// <summary>
        /// Busy-polls the card register. Each pass handles a received symbol first and then, if the
        /// card is ready, sends the next outbound nibble.
        /// </summary>
        public void MyCommuFunc() {
            uint k = 0;
            uint r = 0;
            while (!Exitf) {
                r++;
                // Sleeps 1 ms once every 21 passes, so polling runs almost continuously but still
                // yields the CPU.
                if (r > 20) { r = 0; System.Threading.Thread.Sleep(1); }
                if (hxio_reg_address != 0) {
                    k = ols.ReadIoPortDword(hxio_reg_address);
                    if ((k & HX_IO_REC_UPVALID) != 0) {
                        // Only bits 0-5 are passed on; ISR_DATA drops the value if it equals the
                        // previous one, so rereading a symbol the card still holds is harmless.
                        ISR_DATA((byte)(k & HX_IO_REC_DATAVALID));
                    }
                    if ((k & HX_IO_REC_DOWNVALID) == 0) {
                        // The hardware has completed the previous data transmission and entered the new data
                        SendPCISR(hxio_reg_address);
                    }
                }
            }
        }

        /// <summary>
        /// Adds bytes index to index+6 with byte wraparound and compares the sum with byte index+7.
        /// The array must hold at least index+8 bytes.
        /// </summary>
        public static bool checkSum(byte[] f, int index) {
            if ((byte)(f[index + 0] + f[index + 1] + f[index + 2] + f[index + 3] + f[index + 4] + f[index + 5] + f[index + 6]) == (f[index + 7])) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// state0 says which half of a byte is expected next (0 = low nibble), state says whether a
        /// frame is open, index is the next byte position in the open slot, data is the byte being
        /// built, and fifoptr is the base of the open slot.
        /// </summary>
        private ushort state0 = 0;
        private ushort state = 0;
        private ushort index = 0;
        private ushort data = 0;
        private int fifoptr;

        /// <summary>
        /// Decodes one 6-bit symbol. Bits 2-5 carry a nibble, bit 1 is 0 for the low half and 1 for
        /// the high half, and bit 0 on the high half marks the first byte of a frame. Example: 0x15
        /// gives low nibble 5 with bit 0 set, then 0x2B gives high nibble 0xA with bits 1 and 0
        /// set, so byte 0xA5 arrives as a frame start.
        /// </summary>
        public void ISR_DATA(byte d) {
            // Consecutive symbols always differ in bit 1, so an unchanged value can only be the
            // same symbol read again.
            if (d == lastdata) { return; }
            lastdata = d;
            ushort flag_d_0_1 = 0;
            if (state0 == 0) {
                // Bit 0 of a low-half symbol is parked in 0x200. A symbol with bit 1 set arriving
                // here is out of phase and is dropped without changing state.
                data = (ushort)((d >> 2) & 0xFFFF);
                if ((d & 0x01) != 0) { data |= 0x200; }
                if ((d & 0x02) != 0) { flag_d_0_1 = 1; }
                else { flag_d_0_1 = 0; }
                if (flag_d_0_1 == 0) { state0 = 1; }
                else { return; }
            } else {
                // Bits 2-5 of the symbol become bits 4-7 of the byte, and bit 0 becomes the
                // frame-start flag 0x100.
                data |= (ushort)((d & 0x3C) << 2);
                if ((d & 0x01) != 0) { data |= 0x100; }
                if ((d & 0x02) != 0) { flag_d_0_1 = 1; }
                else { flag_d_0_1 = 0; }
                if (flag_d_0_1 != 0) {
                    data |= 0x8000;
                    state0 = 0;
                    // Only a byte carrying the 0x100 start flag can open a frame; other bytes are
                    // discarded while no frame is open.
                    switch (state) {
                        case 0:
                            if ((data & 0x100) != 0) {
                                index = 0;
                                state = 1;
                                // Spins without sleeping until rxfifo hands out a slot, so a full
                                // FIFO stalls the polling thread and with it the sending.
                                do { fifoptr = rxfifo.InputOpenFifo(); } while (fifoptr == -1);
                                rxfifo.myfifo[fifoptr + (index++)] = (byte)data;
                            } else { return; }
                            break;
                        case 1:
                            // A start flag in the middle of a frame restarts collection in a new
                            // slot at index 0 rather than appending.
                            if ((data & 0x100) != 0) {
                                index = 0;
                                state = 1;
                                do { fifoptr = rxfifo.InputOpenFifo(); } while (fifoptr == -1);
                                rxfifo.myfifo[fifoptr + (index++)] = (byte)data;
                            } else {
                                rxfifo.myfifo[fifoptr + (index++)] = (byte)data;
                                // After the eighth byte the slot is closed and made available
                                // through rxfifo, and the next byte must again carry a start flag.
                                if (index == PC_FRAME_TOTAL_LEN) {
                                    state = 0;
                                    rxfifo.InputCloseFifo();
                                }
                            }
                            break;
                        default: state = 0; break;
                    }
                    return;
                } else {
                    // A second symbol with bit 1 clear is taken as a new low half. Its nibble,
                    // just placed in bits 4-7, is shifted down to bits 0-3, its bit 0 is moved to
                    // 0x200, and state0 stays 1 so the next symbol is read as the high half.
                    ushort tmp_data = data;
                    data &= 0x00FF;
                    data >>= 4;
                    if ((tmp_data & 0x100) != 0) { data |= 0x200; }
                    return;
                }
            }
        }

        /// <summary>
        /// Polls the busy flag every 1 ms and gives up after n-1 sleeps. For example, n = 3 waits
        /// at most about 2 ms, and n of 1 or less never sleeps. It returns at once if no frame is
        /// in flight.
        /// </summary>
        public void WaitCom(int n) {
            int c = n;
            while ((CheckSendBusy()) && ((--c) > 0)) {
                System.Threading.Thread.Sleep(1);
            }
        }

        public bool CheckSendBusy() {
            return InPCSending;
        }

        /// <summary>
        /// Sum of the first 7 bytes with byte wraparound; an array shorter than 7 gives 0.
        /// </summary>
        public byte GetSumByte(byte[] f) {
            if (f.Length >= 7) {
                return (byte)(f[0] + f[1] + f[2] + f[3] + f[4] + f[5] + f[6]);
            } else { return (0); }
        }

        /// <summary>
        /// Returns 0 without copying if a frame is still being sent, otherwise 8. d must hold at
        /// least 7 bytes; its own eighth byte, if any, is replaced by the computed checksum.
        /// </summary>
        public byte SendFrameNoBlock(byte[] d) {
            if (CheckSendBusy()) { return 0; }
            for (ushort i = 0; i < (PC_FRAME_TOTAL_LEN - 1); i++) { sbuf[i] = d[i]; }
            sbuf[(PC_FRAME_TOTAL_LEN - 1)] = GetSumByte(d);

            // The pointers are reset before InPCSending is set, so the polling thread never starts
            // sending with stale positions.
            PCSendingPtr = 0;
            HalfPtr = 0;
            InPCSending = true;

            return PC_FRAME_TOTAL_LEN;
        }

        /// <summary>
        /// Waits up to t sleeps of 1 ms for the previous frame to finish and returns 0 on timeout.
        /// With t = 0 it returns 0 at once if busy. Once free, it behaves like SendFrameNoBlock.
        /// </summary>
        public byte SendFrameBlock(byte[] d, uint t) {
            while (CheckSendBusy()) {
                if ((t--) == 0) { return 0; }
                System.Threading.Thread.Sleep(1);
            }
            for (ushort i = 0; i < (PC_FRAME_TOTAL_LEN - 1); i++) { sbuf[i] = d[i]; }
            sbuf[(PC_FRAME_TOTAL_LEN - 1)] = GetSumByte(d);

            PCSendingPtr = 0;
            HalfPtr = 0;
            InPCSending = true;

            return PC_FRAME_TOTAL_LEN;
        }

        /// <summary>
        /// Each call writes one nibble of the current sbuf byte, so a frame takes 16 calls. The
        /// symbol layout is the same as in ISR_DATA, and the 6-bit value is copied into all four
        /// bytes of the dword.
        /// </summary>
        public void SendPCISR(uint HKadress) {
            if (InPCSending) {
                if (PCSendingPtr == 0) {
                    if (HalfPtr == 0) {
                        // Example: for byte 0xA5, the low half gives (5 << 2) | 1 = 0x15 and the
                        // high half gives (0xA0 >> 2) | 2 | 1 = 0x2B. Bit 0 is set only for byte
                        // 0, which marks the frame start.
                        uint sd1 = ((uint)(sbuf[PCSendingPtr] & 0x0F) << 2) | 0 | 1;
                        // An exception from the port write is ignored, and the half still counts
                        // as sent.
                        try { ols.WriteIoPortDword((ushort)HKadress, sd1 | (sd1 << 8) | (sd1 << 16) | (sd1 << 24)); }
                        catch (System.Exception) { }
                        HalfPtr = 1;
                        return;
                    } else {
                        uint sd1 = (uint)(((sbuf[PCSendingPtr] & 0xF0) >> 2) | 2 | 1);
                        try { ols.WriteIoPortDword((ushort)HKadress, sd1 | (sd1 << 8) | (sd1 << 16) | (sd1 << 24)); }
                        catch (System.Exception) { }
                        HalfPtr = 0;
                        PCSendingPtr++;
                        return;
                    }
                } else {
                    // Bytes 1 to 7 use the same layout with bit 0 clear.
                    if (HalfPtr == 0) {
                        uint sd1 = ((uint)(sbuf[PCSendingPtr] & 0x0F) << 2) | 0 | 0;
                        try { ols.WriteIoPortDword((ushort)HKadress, sd1 | (sd1 << 8) | (sd1 << 16) | (sd1 << 24)); }
                        catch (System.Exception) { }
                        HalfPtr = 1;
                        return;
                    } else {
                        uint sd1 = (uint)(((sbuf[PCSendingPtr] & 0xF0) >> 2) | 2 | 0);
                        try { ols.WriteIoPortDword((ushort)HKadress, sd1 | (sd1 << 8) | (sd1 << 16) | (sd1 << 24)); }
                        catch (System.Exception) { }
                        HalfPtr = 0;
                        PCSendingPtr++;
                        // The busy flag drops only after the high half of the last byte, which
                        // lets the next SendFrame call proceed.
                        if (PCSendingPtr == PC_FRAME_TOTAL_LEN) { InPCSending = false; }
                    }
                }
            }
        }

        /// <summary>
        /// Prints the message, then blocks the calling thread forever in a sleep loop; it never
        /// returns.
        /// </summary>
        public static void Errout(string str)
        {
            System.Console.WriteLine(str);
            while (true) { System.Threading.Thread.Sleep(10); }
        }
	}
}
