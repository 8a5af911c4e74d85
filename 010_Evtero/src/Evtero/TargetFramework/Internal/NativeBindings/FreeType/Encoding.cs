using System.Text;

namespace Evtero.Internal.NativeBindings.FreeType
{
    public enum Encoding
    {
        ENCODING_NONE = 0,
        // The encoding value 'MAKE_TAG( 's', 'y', 'm', 'b' )'.
        ENCODING_MS_SYMBOL = 1937337698,
        // The encoding value 'MAKE_TAG( 'u', 'n', 'i', 'c' )'.
        ENCODING_UNICODE = 1970170211,
        // The encoding value 'MAKE_TAG( 's', 'j', 'i', 's' )'.
        ENCODING_SJIS = 1936353651,
        // The encoding value 'MAKE_TAG( 'g', 'b', ' ', ' ' )'.
        ENCODING_GB2312 = 1734484000,
        // The encoding value 'MAKE_TAG( 'b', 'i', 'g', '5' )'.
        ENCODING_BIG5 = 1651074869,
        // The encoding value 'MAKE_TAG( 'w', 'a', 'n', 's' )'.
        ENCODING_WANSUNG = 2002873971,
        // The encoding value 'MAKE_TAG( 'j', 'o', 'h', 'a' )'.
        ENCODING_JOHAB = 1785686113,
        // The values ENCODING_MS_SJIS et al to ENCODING_MS_JOHAB are deprecated and will be removed in the future. Use ENCODING_SJIS et al instead.
        ENCODING_MS_SJIS = 1936353651,
        ENCODING_MS_GB2312 = 1734484000,
        ENCODING_MS_BIG5 = 1651074869,
        ENCODING_MS_WANSUNG = 2002873971,
        ENCODING_MS_JOHAB = 1785686113,
        // The encoding value 'MAKE_TAG( 'A', 'D', 'O', 'B' )'. 
        ENCODING_ADOBE_STANDARD = 1094995778,
        // The encoding value 'MAKE_TAG( 'A', 'D', 'B', 'E' )'. 
        ENCODING_ADOBE_EXPERT = 1094992453,
        // The encoding value 'MAKE_TAG( 'A', 'D', 'B', 'C' )'. 
        ENCODING_ADOBE_CUSTOM = 1094992451,
        // The encoding value 'MAKE_TAG( 'l', 'a', 't', '1' )'. 
        ENCODING_ADOBE_LATIN_1 = 1818326065,
        ENCODING_OLD_LATIN_2 = 1818326066,
        ENCODING_APPLE_ROMAN = 1634889070
    }
}
