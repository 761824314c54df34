/*
 * Exception type with no added members; each constructor passes its message and inner exception
 * unchanged to System.Exception.
 */
using System;

namespace commun
{
  /// <summary>
  /// Gère les exceptions
  /// </summary>
  public class OException : System.Exception
  {
    public OException()
    {
    }

    public OException(string message)
      : base(message)
    {

    }

    public OException(string message, Exception inner)
      : base(message, inner)
    {
    }
  }
}
