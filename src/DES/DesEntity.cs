/*
 * Plain data holder for license fields, which HHEncryption writes to XML and reads back from XML
 * through its public properties.
 */
using System;

namespace ZENDARIX.Encrypt.DES
{
    public class DesEntity
    {
        public string AppCode { get; set; }
        public string MACAddress { get; set; }
        public string CPUCode { get; set; }
        public string BoardCode { get; set; }
        public DateTime EffDate { get; set; }
        public DateTime InDate { get; set; }
        public int MaxLogin { get; set; }
    }
}
