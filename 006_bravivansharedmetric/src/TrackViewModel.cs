/*
 * Holds a list of tracks, null until set, with year and value bounds that are stored rather than
 * computed from it.
 */
namespace bravivan.shared.metric
{
    public class TrackViewModel
    {
        public List<TrackModel> Tracks { get; set; }
        public int MaxYear { get; set; }
        public int MinYear { get; set; }
        public int CurrentYear { get; set; }
        public float MaxValue { get; set; }
        public float MinValue { get; set; }
    }
}
