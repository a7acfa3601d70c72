/*
 * Builds one JSON object as text in a StringBuilder that starts with an opening brace. Each append
 * overload throws on a null or empty key and silently skips a null reference value. Otherwise it
 * adds a ", " separator unless nothing has followed the brace yet, then writes the quoted key and
 * the value's text. Every append returns the builder for chaining. ToString closes the object and
 * returns the text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace WELVIVIK
{
    public class NXPJSONStringBuilder
    {
        private const string OPEN_BRACKET = "{";
        private const string CLOSE_BRACKET = "}";
        private StringBuilder builder;
        /// <summary>
        /// Set by ToString so the closing brace is added only once, however many times ToString is
        /// called.
        /// </summary>
        private bool didSetCloseBracket;

        public NXPJSONStringBuilder()
        {
            this.builder = new StringBuilder();
            this.builder.Append(OPEN_BRACKET);
            this.didSetCloseBracket = false;
        }

        public NXPJSONStringBuilder append(string key, string value)
        {
            Console.WriteLine("append key:" + key + ", value type string");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            // A null string drops the whole pair rather than writing JSON null, so append("a",
            // null) leaves the builder unchanged.
            if (this.isNull(value))
            {
                return this;
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);
            // JsonConvert.ToString wraps the value in quotes and escapes it, so hi is written as
            // "hi" and embedded quotes are backslash-escaped.
            builder.Append(Newtonsoft.Json.JsonConvert.ToString(value));

            return this;
        }

        public NXPJSONStringBuilder append(string key, int value)
        {
            Console.WriteLine("append key:" + key + ", value type int");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);
            // An int cannot be null, so this pair is always written, as a bare number such as 42.
            builder.Append(value);

            return this;
        }

        public NXPJSONStringBuilder append(string key, bool value)
        {
            Console.WriteLine("append key:" + key + ", value type bool");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);
            // Written as lowercase literals because bool.ToString gives True or False, which JSON
            // does not accept.
            builder.Append(value ? "true" : "false");

            return this;
        }

        public NXPJSONStringBuilder append(string key, Dictionary<string, string> value)
        {
            Console.WriteLine("append key:" + key + ", value type Dictionary<string, string>");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            if (this.isNull(value))
            {
                return this;
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);

            builder.Append(WELVIVIKJson.JSONObject.convertToString(value));

            return this;
        }

        public NXPJSONStringBuilder append(string key, NXPObject value)
        {
            Console.WriteLine("append key:" + key + ", value type object");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            if (this.isNull(value))
            {
                return this;
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);

            // The nested text comes from the value's own ToString, so the value must override
            // ToString to emit JSON, as NXPPushPolicy and NXPPushPolicies do.
            builder.Append(value.ToString());

            return this;
        }

        public NXPJSONStringBuilder append(string key, Dictionary<string, NXPPushPolicy> value)
        {
            Console.WriteLine("append key:" + key + ", value type Dictionary<string, NXPPushPolicy>");
            if (this.isNullOrEmpty(key))
            {
                throw new Exception("In NXPJSONStringBuilder.append, key shouldn't be null or empty.");
            }

            if (this.isNull(value))
            {
                return this;
            }

            this.appendCommmaIfNotFirstElement();
            this.appendKey(key);
            // Writes the nested object by hand: each entry's key is quoted, its value is the
            // policy's ToString, and entries are separated by ", ". An empty dictionary yields {}.
            builder.Append(OPEN_BRACKET);

            bool isFirstElement = true;

            foreach (string dicKey in value.Keys)
            {
                if (!isFirstElement)
                {
                    builder.Append(", ");
                }

                builder.Append("\"").Append(dicKey).Append("\":");

                object dicValue = value[dicKey];
                // A null policy inside the dictionary throws NullReferenceException here, because
                // only the dictionary itself is checked for null.
                builder.Append(dicValue.ToString());

                isFirstElement = false;
            }

            builder.Append(CLOSE_BRACKET);

            return this;
        }

        public override string ToString()
        {
            // The brace stays in the buffer once added, so later calls return the same text.
            if (!this.didSetCloseBracket)
            {
                builder.Append(CLOSE_BRACKET);
                this.didSetCloseBracket = true;
            }

            return this.builder.ToString();
        }

        //private functions

        private void appendKey(string key)
        {
            builder.Append("\"").Append(key).Append("\":");
        }

        private void appendCommmaIfNotFirstElement()
        {
            // Finds the first pair by comparing the whole buffer with "{". Only an untouched
            // builder matches, so every later pair gets a ", " prefix.
            if (!OPEN_BRACKET.Equals(builder.ToString()))
            {
                builder.Append(", ");
            }
        }

        /// <summary>
        /// Used only for keys: an empty key throws, while an empty string value is still written as
        /// "".
        /// </summary>
        private bool isNullOrEmpty(string str)
        {
            if (str == null || str.Length == 0)
            {
                return true;
            }
            return false;
        }

        private bool isNull(object obj)
        {
            if (obj == null)
            {
                return true;
            }
            return false;
        }
    }
}
