using System;

namespace EvreTix.Model
{
    /// <summary>A type of the mailing list's addresses: a row of ZL_MailType.</summary>
    public class M_MailType
    {
        public int ID { get; set; }
        public string TypeName { get; set; }
    }

    /// <summary>An address of the mailing list: a row of ZL_MailReceive (column ReEmail).</summary>
    public class M_MailReceive
    {
        public int ID { get; set; }
        public string Remail { get; set; }
        public int Type { get; set; }
        public string FromName { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
