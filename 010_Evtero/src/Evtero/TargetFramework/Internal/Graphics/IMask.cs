/*
 * Describes a mask texture and where it is applied, through a position, origin, transform, size
 * and source frame, with an Invert switch; every member can be read and written.
 */
namespace Evtero.Graphics
{
    public interface IMask
    {
        bool Invert
        {
            get;
            set;
        }

        Texture2D Texture
        {
            get;
            set;
        }

        Vector2D Position
        {
            get;
            set;
        }

        Vector2D Origin {
            get;
            set;
        }

        Matrix2D Transform {
            get;
            set;
        }

        Size Size {
            get;
            set;
        }

        Rectangle SourceFrame {
            get;
            set;
        }
    }
}
