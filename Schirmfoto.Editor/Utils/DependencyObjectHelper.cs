/*
 * Collects the bindings set on a WPF element by listing its properties through the markup
 * serialization API. GetBindingObjects merges the lists from the two property helpers, then asks
 * BindingOperations for a binding on each property and keeps only the ones that exist. Both
 * helpers walk the MarkupObject that MarkupWriter builds for the element. If no markup object is
 * produced, they return an empty list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup.Primitives;

namespace Schirmfoto.Utils
{
    internal class DependencyObjectHelper
    {
        //--- gets the BindingObjects of an object derived from 'FrameworkElement'
        public static List<BindingBase> GetBindingObjects(object element)
        {
            var result = new List<BindingBase>();

            var deps = new List<DependencyProperty>();
            deps.AddRange(GetDependencyProperties(element));
            deps.AddRange(GetAttachedProperties(element));

            foreach (var dp in deps) {
                // GetBindingBase gives null for a property with no binding set, so the check below
                // keeps unbound properties out of the result.
                var binding = BindingOperations.GetBindingBase((element as DependencyObject), dp);
                if (binding != null) {
                    result.Add(binding);
                }
            }

            return result;
        }
        #region GetDependencyProperties

        public static List<DependencyProperty> GetDependencyProperties(object element)
        {
            var result = new List<DependencyProperty>();

            // The property list comes from the element's markup serialization view, not from every
            // property its type registers.
            var mo = MarkupWriter.GetMarkupObjectFor(element);
            if (mo != null) {
                foreach (var mp in mo.Properties) {
                    // Markup properties without a backing DependencyProperty, such as plain CLR
                    // properties, are skipped because BindingOperations cannot look up bindings on
                    // them.
                    if (mp.DependencyProperty != null) {
                        result.Add(mp.DependencyProperty);
                    }
                }
            }

            return result;
        }
        #endregion

        #region GetAttachedProperties
        //--- returns all attached properties of an element
        public static List<DependencyProperty> GetAttachedProperties(object element)
        {
            var result = new List<DependencyProperty>();

            var mo = MarkupWriter.GetMarkupObjectFor(element);
            if (mo != null) {
                foreach (var mp in mo.Properties) {
                    // IsAttached selects properties that another type owns but that are set on
                    // this element, such as Grid.Row on a child.
                    if (mp.IsAttached) {
                        result.Add(mp.DependencyProperty);
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
