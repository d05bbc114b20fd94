/*
 * Resolves MessagePack formatters from a fixed type-to-formatter table that is copied when the
 * resolver is constructed. Lookups match only the exact requested type and return null when no
 * entry fits.
 */
using System;
using System.Collections.Generic;

namespace Controllers
{

    #region Resolvers
    public class CustomFormatterResolver : MessagePack.IFormatterResolver
    {
        private Dictionary<System.Type, MessagePack.Formatters.IMessagePackFormatter> _typeFormatterDict;
        public CustomFormatterResolver(Dictionary<System.Type, MessagePack.Formatters.IMessagePackFormatter> typeFormatterDict)
        {
            // The table is copied, so later changes to the caller's dictionary do not change what
            // this resolver returns.
            this._typeFormatterDict = new Dictionary<System.Type, MessagePack.Formatters.IMessagePackFormatter>(typeFormatterDict);
        }

        /// <summary>
        /// Scans the entries for a key equal to typeof(T) whose formatter also implements the
        /// generic formatter for T. Base types and interfaces do not match, so registering a base
        /// class does not serve its subclasses.
        /// </summary>
        public MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>()
        {
            foreach (KeyValuePair<Type, MessagePack.Formatters.IMessagePackFormatter> keyValuePair in this._typeFormatterDict)
            {
                if (typeof(T) == keyValuePair.Key && keyValuePair.Value is MessagePack.Formatters.IMessagePackFormatter<T> formatter)
                {
                    return formatter;
                }
            }
            return null;
        }
    }
    #endregion
}
