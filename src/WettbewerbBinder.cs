using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Auswertung2019
{
    /// <summary>
    /// Lässt beim Laden einer .bb-Datei nur die Typen eines gespeicherten Wettbewerbs zu; jeder
    /// andere Typ bricht das Laden ab, bevor ein Objekt von ihm entsteht.
    /// </summary>
    public class WettbewerbBinder : SerializationBinder
    {
        private static readonly Type[] erlaubteTypen = { typeof(Wettbewerb), typeof(Teilnehmer), typeof(List<Teilnehmer>) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type typ in erlaubteTypen)
            {
                // Die Version der Assembly im Typargument von List<Teilnehmer> zählt nicht, damit
                // auch Dateien früherer Versionen geladen werden.
                if (ohneVersion(typ.FullName) == ohneVersion(typeName))
                {
                    return typ;
                }
            }
            throw new SerializationException("Der Typ " + typeName + " gehört nicht zu einer Wettbewerbsauswertung.");
        }

        private static string ohneVersion(string typeName)
        {
            return Regex.Replace(typeName, ", Version=[^\\]]*", "");
        }
    }
}
