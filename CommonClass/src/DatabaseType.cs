/*
 * Names five database kinds: Access, Excel, SQL Server, Oracle and MySQL.
 */
namespace CommonClass
{
    public enum DatabaseType
    {
        Access,
        Excel,
        SQLServer,
        Oracle,
        MySql
    }
}
