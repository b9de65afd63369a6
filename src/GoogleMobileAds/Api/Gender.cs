/*
 * Unknown is declared first, so default(Gender) and an unset field are Unknown.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
