// Stand-in for Silverlight's System.Windows.Browser.ScriptObject; see README.md.
using System;
using System.Globalization;
using System.Linq;
using Jint;
using Jint.Native;
using Silverlight.Host;

namespace System.Windows.Browser
{
    /// <summary>
    /// A script object or function of the page.
    /// </summary>
    public class ScriptObject
    {
        internal BrowserPage Page { get; }
        internal JsValue Value { get; }

        internal ScriptObject(BrowserPage page, JsValue value)
        {
            Page = page;
            Value = value;
        }

        /// <summary>
        /// A ScriptObject for a script object or function, the plain value for a string, number
        /// or bool, and null for undefined.
        /// </summary>
        public virtual object GetProperty(string name)
        {
            return FromScript(Page, Value.AsObject().Get(name), typeof(object));
        }

        public virtual void SetProperty(string name, object value)
        {
            Value.AsObject().Set(name, ToScript(Page, value));
        }

        public virtual object Invoke(string name, params object[] args)
        {
            return Call(Value.AsObject().Get(name), Value, args);
        }

        public virtual object InvokeSelf(params object[] args)
        {
            return Call(Value, JsValue.Undefined, args);
        }

        private object Call(JsValue function, JsValue self, object[] args)
        {
            JsValue[] values = (args ?? new object[0]).Select(a => ToScript(Page, a)).ToArray();
            return FromScript(Page, Page.Engine.Call(function, self, values), typeof(object));
        }

        internal static JsValue ToScript(BrowserPage page, object value)
        {
            if (value == null)
                return JsValue.Null;
            if (value is ScriptObject scriptObject)
                return scriptObject.Value;
            return JsValue.FromObject(page.Engine, value);
        }

        internal static object FromScript(BrowserPage page, JsValue value, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value.IsUndefined() || value.IsNull())
                return target.IsValueType && target == type ? Activator.CreateInstance(target) : null;
            if (value.IsObject())
                return new ScriptObject(page, value);
            object plain = value.IsString() ? value.AsString() : value.IsBoolean() ? value.AsBoolean() : (object)value.AsNumber();
            return target == typeof(object) ? plain : Convert.ChangeType(plain, target, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The page's window: the script engine's global object.
    /// </summary>
    public class HtmlWindow : ScriptObject
    {
        /// <summary>
        /// HtmlWindow here adds nothing to ScriptObject, while Silverlight's HtmlWindow also offers
        /// members such as Alert, Eval and Navigate.
        /// </summary>
        internal HtmlWindow(BrowserPage page, JsValue global) : base(page, global)
        {
        }
    }
}
