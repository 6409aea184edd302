using System;

/// <summary>
/// Marks a property to be exposed, with an optional tooltip.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
   public readonly string m_tooltip;

   /// <summary>
   /// The tooltip defaults to null, so the attribute can be applied without arguments.
   /// </summary>
   public ExposePropertyAttribute(string p_tooltip = null)
   {
      m_tooltip = p_tooltip;
   }
}
