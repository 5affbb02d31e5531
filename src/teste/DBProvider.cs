/*
 * Lists database providers, numbered 1 to 4, whose Description attributes carry a provider string
 * distinct from each member name.
 */
using System.ComponentModel;

namespace teste
{
    public enum DBProvider
    {
        [Description("SqlServer-2.0")]
        SQLServer = 1,
        [Description("Firebird-2.1")]
        Firebird2_1 = 2,
        [Description("OracleClient-2.0")]
        Oracle = 3,
        [Description("SqlServerCe-3.5.1")]
        SQLServerCE = 4,
    }
}
