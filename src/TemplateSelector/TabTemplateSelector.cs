/*
 * Picks how a tab is drawn: a tab whose Type is exactly "HOME" gets HomeTabTemplate, and every
 * other tab, whatever its Type, gets KeyListTabTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Assistant.TemplateSelector {
    public class TabTemplateSelector : DataTemplateSelector {
        public DataTemplate HomeTabTemplate {
            get; set;
        }
        public DataTemplate KeyListTabTemplate {
            get; set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Items must be Tab instances, because anything else fails this cast.
            Tab tab = (Tab)item;
            if (tab.Type == "HOME") {
                return this.HomeTabTemplate;
            } else {
                return this.KeyListTabTemplate;
            }
        }
    }
}
