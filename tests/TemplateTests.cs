/*
 * Checks templates: capturing a component tree with its property values and delegates and
 * rebuilding it, applying properties and events to a component by name, and data containers that
 * build one child per template in a list and keep or destroy children when the list is replaced.
 */
using System;
using System.IO;
using System.Linq;
using ALVITIA.Apex.ColdGUI;
using UnityEngine;
using Xunit;

namespace ALVITIA.Apex.ColdGUI.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void TemplateCopiesAComponentTreeThatIsBuiltAgainWithItsEvents()
        {
            GUIRoot root = Scene.Root();
            GUIGroup group = Scene.Add<GUIGroup>(root, 200, 100);
            GUIButton button = Scene.Add<GUIButton>(group, 60, 20);
            button.Label = "OK";
            button.TranslateY = 10;
            int clicks = 0;
            button.ButtonDelegate += sender => clicks++;

            // The template keeps the button's Label under its property name along with its
            // delegate. After the group is destroyed, the rebuilt button draws the same, and the
            // old handler still counts the click at (10,15), which falls inside 0..60 by 10..30.
            IGUITemplate template = SGUITemplateUtilities.BuildTemplateFromComponent(group);
            Assert.Equal("OK", template.ChildTemplates.Single().PropertyDictionary["Label"]);
            UnityEngine.Object.Destroy(group.gameObject);

            SGUITemplateUtilities.BuildComponentFromTemplate(template, root.transform);
            Assert.Equal(new[] { "Button \"OK\" (0,10,60,20) button" }, Scene.Frame(root));
            Scene.Frame(root, EventType.MouseDown, 10, 15);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void ApplyFallsBackToTheStringAndToColourAndLogsWhatItCannotSet()
        {
            GUIRoot root = Scene.Root();
            var template = new GUITemplate();
            template.AddProperty("Unknown", 1);
            template.AddProperty("Id", 42);
            template.AddProperty("BorderColor", new Vector4(1, 0, 0, 1));
            template.AddProperty("Removed", 2);
            template.RemoveProperty("Removed");
            template.AddEvent("MouseOverDelegate", (Delegates.Vector2Delegate)((sender, position) => { }));
            template.AddEvent("NoSuchEvent", (Action)(() => { }));
            template.AddEvent("Gone", (Action)(() => { }));
            template.RemoveEvent("Gone");
            TextWriter standardError = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                // Console.Error is swapped so the messages can be read, and the finally block
                // restores it even if applying throws.
                template.ApplyProperties(root);
                template.ApplyEvents(root);
            }
            finally
            {
                Console.SetError(standardError);
            }

            // An int given for a string property is set as its text, and a Vector4 given for a
            // colour becomes a Color. Unknown names are logged, while a removed property or event
            // leaves no trace.
            Assert.Equal("42", root.Id);
            Assert.Equal(new Color(1, 0, 0, 1), root.BorderColor);
            Assert.Contains("Unknown", log.ToString());
            Assert.Contains("NoSuchEvent", log.ToString());
            Assert.DoesNotContain("MouseOverDelegate", log.ToString());
            Assert.DoesNotContain("Removed", log.ToString());
            Assert.DoesNotContain("Gone", log.ToString());
        }

        [Theory]
        [InlineData("GUIDataGroup")]
        [InlineData("GUIDataSelectionGrid")]
        public void DataContainerBuildsAComponentForEachTemplateOfANewList(string type)
        {
            GUIRoot root = Scene.Root();
            var gameObject = new GameObject("Data");
            gameObject.transform.parent = root.transform;
            var data = (AGUIContainer)gameObject.AddComponent(type);
            IGUITemplate a = Label("a");
            IGUITemplate b = Label("b");

            SetList(data, new GUITemplateList { a, b });
            Assert.Equal(new[] { "a", "b" }, data.Children.Select(c => ((GUILabel)c).Text));
            Transform kept = b.ReferencedObject;

            // Replacing the list destroys the child built for a template that is no longer in it,
            // and keeps the same object for a template that stays.
            SetList(data, new GUITemplateList { b });
            Assert.Equal(new[] { "b" }, data.Children.Select(c => ((GUILabel)c).Text));
            Assert.False(a.ReferencedObject);
            Assert.Same(kept, b.ReferencedObject);
        }

        [Fact]
        public void TypeIsInitialisedFromAnIdentifierOrAnOriginal()
        {
            var original = new GUILayoutOrientation();
            original.Initialize("tile");
            var copy = new GUILayoutOrientation();

            // Initialising from another instance copies its identifier.
            copy.Initialize(original);

            Assert.Equal("tile", copy.Identifier);
        }

        private static IGUITemplate Label(string text)
        {
            var template = new GUITemplate { ComponentType = "GUILabel" };
            template.AddProperty("Text", text);
            return template;
        }

        private static void SetList(AGUIContainer data, IGUITemplateList list)
        {
            // Containers that implement IGUIDataGroup take the list through that interface; any
            // other is cast to IGUIDataContainer.
            if (data is IGUIDataGroup group)
            {
                group.TemplateList = list;
            }
            else
            {
                ((IGUIDataContainer)data).TemplateList = list;
            }
        }
    }
}
