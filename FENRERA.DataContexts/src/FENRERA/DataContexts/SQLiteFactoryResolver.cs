using System.Data.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace FENRERA.DataContexts
{
    /// <summary>
    /// Tells Entity Framework which provider factory made a connection. The SQLite build used here
    /// does not report its factory on the connection, so SQLite connections are answered directly.
    /// </summary>
    public class SQLiteFactoryResolver : IDbProviderFactoryResolver
    {
        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            if (connection is SQLiteConnection)
                return SQLiteFactory.Instance;
            if (connection is EntityConnection)
                return EntityProviderFactory.Instance;
            return DbProviderFactories.GetFactory(connection);
        }
    }
}
