// Stand-in for SQL Server, which can't run here: the call that the program makes hands on to the
// Entity Framework Core in-memory provider.
using System;
using System.Data.Common;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Microsoft.EntityFrameworkCore
{
    /// <summary>
    /// Points a data context at a database named by a SQL Server connection string
    /// </summary>
    public static class SqlServerDbContextOptionsExtensions
    {
        /// <summary>
        /// Uses the in-memory database named by the connection string's Database value, so every
        /// context given the same connection string shares one store for the life of the process
        /// </summary>
        public static DbContextOptionsBuilder UseSqlServer(this DbContextOptionsBuilder optionsBuilder, string connectionString, Action<InMemoryDbContextOptionsBuilder> sqlServerOptionsAction)
        {
            DbConnectionStringBuilder connection = new DbConnectionStringBuilder();
            connection.ConnectionString = connectionString;
            return InMemoryDbContextOptionsExtensions.UseInMemoryDatabase(optionsBuilder, (string)connection["Database"], sqlServerOptionsAction);
        }
    }
}
