/*
 * Declares an internal class whose only member is a private SerializationUtil field.
 */
namespace Forooshgah
{
    using Mercury.Json;

    /// <summary>
    /// 
    /// </summary>
    internal class Dummy
    {
        private SerializationUtil util;
    }
}
