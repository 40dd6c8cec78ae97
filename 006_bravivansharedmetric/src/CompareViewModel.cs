/*
 * Holds an age, a height and a Latest wheel model, which is null until set.
 */
namespace bravivan.shared.metric
{
    public class CompareViewModel
    {
        public int Age { get; set; }
        public BaseMeasurementWheelModel Latest { get; set; }
        public float Height { get; set; }
    }
}
