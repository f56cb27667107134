/*
 * Describes a phasor: read-only coordinate and angle formats, a settable phasor type and an
 * optional voltage reference phasor.
 */
using GSF.Units.EE;

namespace GSF.PhasorProtocols;

public interface IPhasorDefinition
{
    CoordinateFormat CoordinateFormat { get; }
    
    AngleFormat AngleFormat { get; }
    
    PhasorType PhasorType { get; set; }
    
    IPhasorDefinition? VoltageReference { get; set; }
}
