/*
 * Constants recording which Fody and Realm versions processed this assembly.
 */
using System;

namespace TeamReporter.DataBase_Fody
{
    class ProcessedByFody
    {
        internal const String FodyVersion = "6.1.0.0";
        internal const String Realm = "4.3.0.0";
    }
}
