/*
 * Two login kinds: OpenId, valued 0, and License, valued 1.
 */
namespace CYSAVEX.MelvoTor.Model.Rdp
{
    public enum LoginType
    {
        OpenId,

        License
    }
}
