/*
 * Names the two kiosk pages, home and facility, numbered from 1.
 */
namespace bravivan.shared.constant.enums
{
    public enum ButtonAuthorizePageType
    {
        KioskHome = 1,
        KioskFacility = 2
    }
}
