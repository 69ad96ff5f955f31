/*
 * Event data pairing a report ID byte with its buffer; the array is kept by reference, not copied.
 */
namespace symetor
{
    using System;

    public class Report : EventArgs
    {
        public readonly byte reportID;
        public readonly byte[] reportBuff;

        public Report(byte id, byte[] arrayBuff)
        {
            this.reportID = id;
            this.reportBuff = arrayBuff;
        }
    }
}
