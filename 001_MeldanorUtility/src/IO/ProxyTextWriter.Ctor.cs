using System;
using System.IO;

namespace Meldanor.Utility.IO
{
    public partial class ProxyTextWriter<TTextWriter>
    {
        public ProxyTextWriter(TTextWriter subject, bool leaveOpen)
        {
            Subject = subject ?? throw new ArgumentNullException(nameof(subject));
            LeaveOpen = leaveOpen;
        }
    }
}
