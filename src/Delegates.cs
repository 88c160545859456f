/*
 * Event signatures for GUI components. Each one passes the sending component first and, except
 * VoidDelegate, the new value of the named type.
 */
using UnityEngine;

namespace ALVITIA.Apex.ColdGUI
{
    public class Delegates
    {
        public delegate void BoolDelegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender, bool o);

        public delegate void FloatDelegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender, float o);

        public delegate void IntDelegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender, int o);

        public delegate void StringDelegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender, string o);

        public delegate void Vector2Delegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender, UnityEngine.Vector2 o);

        public delegate void VoidDelegate(ALVITIA.Apex.ColdGUI.IGUIComponent sender);
    }
}
