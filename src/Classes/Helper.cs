/*
 * Exposes two string resource ids as static fields for other code to read.
 */
namespace CysaVel.Classes
{
    public class Helper
    {
        public static int offline_t = Resource.String.rasp_no_internet;
        public static int bad_commect = Resource.String.no_internet;
    }
}
