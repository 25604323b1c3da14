// Stand-in for JRO (Microsoft Jet and Replication Objects 2.6, a COM library), which no package registry serves.
// There is no Access database here: CompactDatabase copies the source .mdb to the destination uncompacted,
// the least that lets the admin_db page's compact/copy/delete sequence run.
using System;
using System.IO;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    public class JetEngineClass : JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            File.Copy(DataSource(SourceConnection), DataSource(Destconnection), true);
        }

        // "Provider=...;Data Source=path" -> path
        private static string DataSource(string connection)
        {
            foreach (string part in connection.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    return part.Substring(eq + 1).Trim();
            }
            throw new ArgumentException("No Data Source in " + connection);
        }
    }
}
