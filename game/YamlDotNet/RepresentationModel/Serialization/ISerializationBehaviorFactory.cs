/*
 * Declares a factory whose Create method returns a serialization behavior hook.
 */
namespace YamlDotNet.RepresentationModel.Serialization
{
    public interface ISerializationBehaviorFactory
    {
        ISerializationBehavior Create();
    }
}
