// Stands in for the EntityFramework6.Npgsql provider, which is not served here:
// only what ndXml calls, with all database work handed to Npgsql.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Linq;
using Npgsql;

namespace ndXml
{
    public class NpgsqlConfiguration : DbConfiguration
    {
        public NpgsqlConfiguration()
        {
            SetProviderFactory("Npgsql", NpgsqlFactory.Instance);
            SetProviderServices("Npgsql", new NpgsqlServices());
        }
    }

    public class NpgsqlServices : DbProviderServices
    {
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            // A fixed token whatever the connection, unlike the real provider, which reads it from
            // the server.
            return "2008";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            // Only inserts of constant values are handled here; the real provider also builds SQL
            // for queries, updates and deletes.
            DbInsertCommandTree insert = (DbInsertCommandTree)commandTree;
            NpgsqlCommand command = new NpgsqlCommand();
            foreach (DbSetClause clause in insert.SetClauses)
                command.Parameters.AddWithValue(((DbConstantExpression)clause.Value).Value);
            command.CommandText = "INSERT INTO \"" + ((DbScanExpression)insert.Target.Expression).Target.Table + "\" ("
                + Columns(insert.SetClauses.Select(c => ((DbSetClause)c).Property)) + ") VALUES ("
                + string.Join(", ", command.Parameters.Select((p, i) => "$" + (i + 1))) + ") RETURNING "
                + Columns(((DbNewInstanceExpression)insert.Returning).Arguments);
            return CreateCommandDefinition(command);
        }

        static string Columns(IEnumerable<DbExpression> columns)
        {
            return string.Join(", ", columns.Select(c => "\"" + ((DbPropertyExpression)c).Property.Name + "\""));
        }
    }
}
