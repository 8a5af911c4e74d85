/*
 * Plain base holding eight public string fields, all null until set; derived requests inherit
 * them.
 */
namespace BRITEVEX.Shared.API.Model.Auth
{
    public class AuthRequestBase
    {
        public string ch;
        public string src;
        public string cmp;
        public string afp;
        public string crt;
        public string p1;
        public string p2;
        public string p3;
    }
}
