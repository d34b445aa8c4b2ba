/*
 * Declares a hook that receives an object and its type when serialization starts.
 */
namespace YamlDotNet.RepresentationModel.Serialization
{
    using System;

    public interface ISerializationBehavior
    {
        void SerializationStarting(Type type, object o);
    }
}
