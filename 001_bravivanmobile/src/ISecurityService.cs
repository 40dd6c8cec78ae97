namespace bravivan.mobile
{
    /// <summary>
    /// SecurityService's members are all static, so this has none.
    /// </summary>
    public interface ISecurityService
    {
    }
}
