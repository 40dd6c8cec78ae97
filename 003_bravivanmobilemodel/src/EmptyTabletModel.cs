namespace bravivan.mobile.model
{
    /// <summary>
    /// Empty tablet model class
    /// </summary>
    public class EmptyTabletModel { }
}
