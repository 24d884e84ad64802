/*
 * Name-value pair that validates input through its setters; the constructor assigns through them,
 * so every instance obeys the same rules.
 */
using System;

namespace VkApi.DataTypes
{
    public class Parameter
    {
        private string _name;
        private string _value;

        public string Name
        {
            get { return _name; }
            set
            {
                // IsNullOrEmpty runs first so Trim is never called on null; "   " throws, while "
                // uid " is stored as "uid".
                if (String.IsNullOrEmpty(value) || value.Trim().Length == 0)
                {
                    throw new Exception("Paramater name cannot be empty!");
                }

                _name = value.Trim();
            }
        }

        public string Value
        {
            get { return this._value; }
            set
            {
                // Null becomes empty, so Value never returns null; other strings are kept
                // untrimmed.
                if (value == null)
                {
                    _value = String.Empty;
                    return;
                }

                _value = value;
            }
        }

        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
