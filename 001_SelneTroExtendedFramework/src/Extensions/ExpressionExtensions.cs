using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;

namespace SelneTro.ExtendedFramework.Extensions
{
  /// <summary>
  /// Extension methods for Expression type.
  /// </summary>
  public static class ExpressionExtensions
  {
    /// <summary>
    /// Gets string present the given expression. This method expands member expressions to show 
    /// the member's value and generic expressions to display their inner expression.
    /// </summary>
    /// <param name="expression">
    /// The expression.
    /// </param>
    /// <remarks>
    /// This method should be used when there is a need to display affected managed properties when the given expression
    /// is from the Indexing Service Extensibility object model.
    /// </remarks>
    /// <returns>
    /// The string represents the given expression.
    /// </returns>
    public static string Stringify(this Expression expression)
    {
      Type type = expression.GetType();
      string expressionString = string.Empty;

      // A lambda's runtime type is a subclass of LambdaExpression, so this test catches
      // lambdas and stringifies only their body.
      if (expression is LambdaExpression)
      {
        expressionString = ExpandGenericExpression(expression);
      }
      else
      {
        BinaryExpression binaryExpression = expression as BinaryExpression;

        if (binaryExpression != null)
        {
          expressionString = ExpandBinaryExpression(binaryExpression);
        }
        else
        {
          MemberExpression memberExpression = expression as MemberExpression;

          if (memberExpression != null)
          {
            // Member and constant results return straight away, so an empty string here is
            // returned as is rather than replaced by ToString.
            return ExpandMemberExpression(memberExpression);
          }
          else
          {
            ConstantExpression constantExpression = expression as ConstantExpression;

            if (constantExpression != null)
            {
              return ExpandConstantExpression(constantExpression);
            }
          }
        }
      }

      // Lambda and binary results fall back to the raw expression text when expanding gives an
      // empty string.
      if (string.IsNullOrEmpty(expressionString))
      {
        return expression.ToString();
      }
      else
      {
        return expressionString;
      }
    }

    private static string ExpandConstantExpression(ConstantExpression expression)
    {
      return expression.Value == null ? "null" : expression.Value.ToString();
    }

    private static string ExpandMemberExpression(MemberExpression expression)
    {
      object value;

      if (TryGetValueFromInstance(expression, out value))
      {
        return value == null ? "null" : value.ToString();
      }
      else
      {
        return expression.ToString();
      }
    }

    /// <summary>
    /// Walks down a member chain such as closure.field.Property to a captured constant and reads
    /// the live value by reflection. Returns false for static members or parameter-rooted chains,
    /// which have no instance.
    /// </summary>
    private static bool TryGetValueFromInstance(MemberExpression expression, out object value)
    {
      bool result = false;
      object instance = null;
      MemberExpression memberExpression = expression.Expression as MemberExpression;

      if (memberExpression != null)
      {
        // The result is ignored on purpose; a null instance from a failed or null-valued inner
        // step falls through to the constant check below.
        TryGetValueFromInstance(memberExpression, out instance);
      }

      if (instance == null)
      {
        ConstantExpression constantExpression = expression.Expression as ConstantExpression;

        if (constantExpression != null)
        {
          instance = constantExpression.Value;
        }
      }

      if (instance != null)
      {
        if (expression.Member is FieldInfo)
        {
          value = ((FieldInfo)expression.Member).GetValue(instance);
          result = true;
        }
        else if (expression.Member is PropertyInfo)
        {
          value = ((PropertyInfo)expression.Member).GetValue(instance, null);
          result = true;
        }
        else
        {
          value = null;
        }
      }
      else
      {
        value = null;
      }

      return result;
    }

    private static string ExpandBinaryExpression(BinaryExpression expression)
    {
      // Both sides are expanded recursively, so "x.Count > limit" shows as "x.Count GreaterThan 5"
      // when limit is a captured 5.
      return String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", expression.Left.Stringify(), expression.NodeType, expression.Right.Stringify());
    }

    private static string ExpandGenericExpression(Expression expression)
    {
      if (TypeHasProperty(expression.GetType(), "Body"))
      {
        // dynamic reads Body without naming the closed generic Expression<TDelegate> type.
        dynamic dynamicExpression = expression;
        return ((Expression)dynamicExpression.Body).Stringify();
      }
      else
      {
        return expression.ToString();
      }
    }

    private static bool TypeHasProperty(Type type, string propertyName)
    {
      return type.GetProperty(propertyName) != null;
    }
  }
}
