/*
 * Attribute that stores one string in a public readonly field; at most one may be applied per
 * target.
 */
using System;

namespace Garvovex.Engine
{
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
  public class PropertiesForAttribute : Attribute
  {
    public readonly string LayoutDual;

    public PropertiesForAttribute(string layoutDual)
    {
      this.LayoutDual = layoutDual;
    }
  }
}
