/*
 * Holds one boxed scalar value, which the encoder unboxes according to PhysicalType when writing.
 */
namespace PQDif.Physical
{
    public class PQDifScalarElement : PQDifElement
    {
        public object Value { get; set; } = new object();

        public override string? ToString()
        {
            return $"{Name}({PhysicalType}) Value = {Value}, Element Position = {BodyPosition}";
        }
    }
}
