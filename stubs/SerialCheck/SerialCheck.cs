// Stand-in for the maker's registration-serial check, whose algorithm is unknown: it refuses every
// serial, so an installation never becomes full. No key exists and none is made.
namespace JA.Framework.Authorizations.Common
{
    public static class SerialCheck
    {
        public static bool IsValid(string installationCode, string serial)
        {
            return false;
        }
    }
}
