using System;

namespace Garvovex.Engine
{
  /// <summary>
  /// Provides a method name (aka. 'name in qix api') for an extension method
  /// whose name does not match that in the API.
  /// </summary>
  public class QixNameAttribute : Attribute
  {
    public string Name { get; private set; }
    /// <summary>
    /// The name is fixed at construction and stored as given.
    /// </summary>
    public QixNameAttribute(string name)
    {
      this.Name = name;
    }
  }
}
