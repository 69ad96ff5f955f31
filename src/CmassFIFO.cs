/*
 * Fixed-size ring buffer of depth slots, each width bytes, held in one flat byte array shared by a
 * writer and a reader. A writer calls InputOpenFifo to get the byte offset of the next free slot
 * (or -1 when full), fills myfifo there, then calls InputCloseFifo to publish it; a reader pairs
 * OutputOpenFifo and OutputCloseFifo the same way. Since inptr equals outptr both when empty and
 * when full, fullflag and emptyflag tell the two apart, and pointer advances run under
 * CommucationAtom.
 */
namespace symetor
{
    using System.Threading;

    public class CmassFIFO
    {
        public volatile bool fullflag;
        public volatile bool emptyflag;
        public volatile uint inptr;
        public volatile uint outptr;
        public volatile uint depth;
        public volatile uint width;
        public volatile uint myfifoindex;
        public volatile byte[] myfifo;

        public void FlushMassFifo()
        {
            Monitor.Enter(CommucationAtom);
            this.inptr = 0;
            this.outptr = 0;
            this.fullflag = false;
            this.emptyflag = true;
            Monitor.Exit(CommucationAtom);
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this lock object already exists
        /// when the constructor enters it.
        /// </summary>
        public object CommucationAtom = new object();
        public CmassFIFO(uint idepth, uint iwidth)
        {
            Monitor.Enter(CommucationAtom);
            this.depth = idepth;
            this.width = iwidth;
            this.myfifo = new byte[this.depth * this.width];
            // Counts down from the last index and stops before 0, so index 0 is cleared separately
            // below.
            for (uint num = (this.depth * this.width) - 1; num != 0; num--)
            {
                this.myfifo[num] = 0;
            }
            this.myfifo[0] = 0;
            this.inptr = 0;
            this.outptr = 0;
            this.fullflag = false;
            this.emptyflag = true;
            Monitor.Exit(CommucationAtom);
        }

        public int OutputOpenFifo()
        {
            if (this.emptyflag)
            {
                return -1;
            }
            // The offset is slot number times width, e.g. outptr 2 with width 8 gives 16.
            return (int) (this.outptr * this.width);
        }

        public void OutputCloseFifo()
        {
			Monitor.Enter(CommucationAtom);
            // Wraps to slot 0 after the last slot; with depth 4, outptr 3 becomes 0.
            if ((this.depth - 1) == this.outptr)
            {
                this.outptr = 0;
            }
            else
            {
                this.outptr++;
            }
            if (this.outptr == this.inptr)
            {
                this.emptyflag = true;
            }
            // Removing a slot always leaves at least one free, so the full flag can be dropped
            // unconditionally.
            this.fullflag = false;
            Monitor.Exit(CommucationAtom);
        }

        public int InputOpenFifo()
        {
            if (this.fullflag)
            {
                return -1;
            }
            return (int) (this.inptr * this.width);
        }

        public void InputCloseFifo()
        {
            Monitor.Enter(CommucationAtom);
            if ((this.depth - 1) == this.inptr)
            {
                this.inptr = 0;
            }
            else
            {
                this.inptr++;
            }
            if (this.inptr == this.outptr)
            {
                this.fullflag = true;
            }
            // A slot was just added, so the buffer cannot be empty.
            this.emptyflag = false;
            Monitor.Exit(CommucationAtom);
        }
    }
}
