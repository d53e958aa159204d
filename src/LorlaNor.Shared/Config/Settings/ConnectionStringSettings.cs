/*
 * Bound from ConnectionStrings: the default database connection, plus TmwSql.
 */
namespace LorlaNor.Shared.Config.Settings
{
    public class ConnectionStringSettings
    {
        public string DefaultConnection { get; set; }
        public string TmwSql { get; set; }
    }
}
