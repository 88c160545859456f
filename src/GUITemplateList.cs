using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    /// <summary>
    /// A list of templates that can mirror its changes into the scene. When it has a parent
    /// transform, Add builds a component from the template under that parent, and Remove destroys
    /// the GameObject of the template's referenced object. Both methods hide members of
    /// List&lt;T&gt;, so calls made through a List&lt;IGUITemplate&gt; reference run the base
    /// versions instead.
    /// </summary>
    public class GUITemplateList : System.Collections.Generic.List<ALVITIA.Apex.ColdGUI.IGUITemplate>, ALVITIA.Apex.ColdGUI.IGUITemplateList, System.Collections.Generic.IList<ALVITIA.Apex.ColdGUI.IGUITemplate>, System.Collections.Generic.ICollection<ALVITIA.Apex.ColdGUI.IGUITemplate>, System.Collections.Generic.IEnumerable<ALVITIA.Apex.ColdGUI.IGUITemplate>, System.Collections.IEnumerable
    {
        public GUITemplateList()
            : base()
        {
        }

        public GUITemplateList(UnityEngine.Transform parent)
            : base()
        {
            this.parent = parent;
        }

        private UnityEngine.Transform parent;

        public UnityEngine.Transform Parent
        {
            get
            {
                return this.parent;
            }
        }

        public void Add(ALVITIA.Apex.ColdGUI.IGUITemplate template)
        {
            // The component is built before the template is stored; without a parent, the template
            // is only stored.
            if (this.Parent != null)
            {
                ALVITIA.Apex.ColdGUI.SGUITemplateUtilities.BuildComponentFromTemplate(template, this.Parent);
            }
            base.Add(template);
        }

        public new bool Remove(ALVITIA.Apex.ColdGUI.IGUITemplate template)
        {
            // ReferencedObject has to be a Component for the cast to succeed. Destroy takes effect
            // at the end of the frame, and the return value reflects only removal from the list.
            if (template.ReferencedObject != null)
            {
                ALVITIA.Apex.ColdGUI.AGUIComponent component = ((UnityEngine.Component)template.ReferencedObject).GetComponent<AGUIComponent>();
                UnityEngine.Object.Destroy(((UnityEngine.Component)template.ReferencedObject).gameObject);
            }
            return base.Remove(template);
        }
    }
}
