using System;
using System.Collections;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Options;
using MongoDB.Bson.Serialization.Serializers;

namespace Game
{
    /// <summary>
    /// The text and binary forms of the game's data. Text is BSON's JSON: an object whose type differs from the
    /// declared one carries its type name ("_t"), and reading data of another shape throws
    /// BsonSerializationException. Binary is MessagePack: attributed classes by their keys (unions by their
    /// tags), other classes by member names, and values of declared type object with their type.
    /// </summary>
    public static class JsonHelper
    {
        static readonly object _initLock = new object();
        static readonly MessagePackSerializerOptions _binaryOptions = MessagePackSerializerOptions.Standard.WithResolver(TypelessContractlessStandardResolver.Instance);
        static readonly string[] _dataNamespaces = { typeof(TouhouCardEngine.CardDefine).Namespace, typeof(TouhouHeartstone.THHCard).Namespace, typeof(JsonHelper).Namespace, typeof(Controllers.MainSceneCtrl).Namespace, typeof(UI.RoomItemViewData).Namespace };
        public static bool isInited { get; private set; }

        /// <summary>Makes every data class of the game and the card engine known by its type name, so a tagged value reads back as its own type.</summary>
        public static void init()
        {
            lock (_initLock)
            {
                if (isInited) return;
                BsonSerializer.TryRegisterSerializer(typeof(object), new ObjectSerializer(type => true));
                // Texts hold decimals such as 0.2, which a float keeps only approximately.
                BsonSerializer.TryRegisterSerializer(typeof(float), new SingleSerializer(BsonType.Double, new RepresentationConverter(false, true)));
                foreach (var type in new[] { typeof(TouhouCardEngine.CardDefine), typeof(JsonHelper) }.SelectMany(t => t.Assembly.GetTypes()))
                {
                    if (!isDataClass(type)) continue;
                    try { BsonClassMap.LookupClassMap(type); }
                    catch (Exception) { } // a class BSON cannot map is never stored as text
                }
                isInited = true;
            }
        }

        static bool isDataClass(Type type)
        {
            return type.IsClass && type.IsPublic && !type.IsGenericTypeDefinition && !(type.IsAbstract && type.IsSealed)
                && type.Namespace != null && _dataNamespaces.Any(ns => type.Namespace == ns || type.Namespace.StartsWith(ns + "."))
                && !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && !typeof(Attribute).IsAssignableFrom(type) && !typeof(Exception).IsAssignableFrom(type);
        }

        public static string toJson(object obj, bool indent)
        {
            if (!isInited) init();
            var settings = new JsonWriterSettings { Indent = indent, OutputMode = JsonOutputMode.RelaxedExtendedJson };
            // A collection is written as itself; any other object as a value of type object, so its type is tagged.
            var nominalType = obj is IEnumerable && !(obj is string) ? obj.GetType() : typeof(object);
            return obj.ToJson(nominalType, settings);
        }

        /// <summary>Throws BsonSerializationException when the text has another shape than T.</summary>
        public static T fromJson<T>(string json)
        {
            if (!isInited) init();
            try
            {
                return BsonSerializer.Deserialize<T>(json);
            }
            catch (FormatException e)
            {
                throw new BsonSerializationException(e.Message, e);
            }
        }

        public static byte[] toBytes(object obj)
        {
            return MessagePackSerializer.Serialize(obj.GetType(), obj, _binaryOptions);
        }

        public static T fromBytes<T>(byte[] bytes)
        {
            return MessagePackSerializer.Deserialize<T>(bytes, _binaryOptions);
        }
    }
}
