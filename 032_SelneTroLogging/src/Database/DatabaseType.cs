/*
 * Names the database kinds the log manager tells apart; only PostgreSql is supported.
 */
using Autofac;
using Autofac.Core;
using SelneTro.Logging.Configuration;
using SelneTro.Logging.log4net.Util;

namespace SelneTro.Logging.Database
{
  public enum DatabaseType
  {
    PostgreSql,
    Unsupported
  }
}
