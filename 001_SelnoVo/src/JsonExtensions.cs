// ConfigApplier's names for Newtonsoft.Json.Linq's IJEnumerable<T> and its Extensions (AsJEnumerable, Value).
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

internal interface IJsonEnumerable<out T> : IEnumerable<T>
{
}

internal static class JsonExtensions
{
    /// <summary>The tokens of a JSON value (an object's properties, an array's items); null for null.</summary>
    internal static IJsonEnumerable<JToken> AsJsonEnumerable(IEnumerable<JToken> source)
    {
        return source == null ? null : new Tokens(source);
    }

    internal static T Value<T>(JToken value)
    {
        return value.Value<T>();
    }

    private sealed class Tokens : IJsonEnumerable<JToken>
    {
        private readonly IEnumerable<JToken> tokens;

        internal Tokens(IEnumerable<JToken> tokens)
        {
            this.tokens = tokens;
        }

        public IEnumerator<JToken> GetEnumerator()
        {
            return tokens.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
