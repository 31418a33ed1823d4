/*
 * MIMEType list that configuration builds from text through MIMETypesConverter.
 */
using System.Collections.Generic;

namespace MIMETypes
{
    [System.ComponentModel.TypeConverter(typeof(MIMETypesConverter))]
    class MIMETypesCollection : List<MIMEType>
    {
        public MIMETypesCollection()
            : base()
        { }
    }
}
