/*
 * Base contract: a generator builds WheelProperties from its own properties, without arguments.
 */
namespace bravivan.shared.metric;

public interface IBaseWheelGenerator
{
    WheelProperties GetWheelProperties();
}
