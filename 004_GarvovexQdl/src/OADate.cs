using System;

namespace Garvovex.Qdl
{
  static class OADate
  {
    /// <summary>
    /// The date of an OLE automation day number; throws when out of range.
    /// </summary>
    public static DateTime FromOADate(double value)
    {
      return DateTime.FromOADate(value);
    }
  }
}
