/*
 * Mutable float width-and-height value with an emptiness check.
 */
namespace XamSvg.Shared.Utils
{
    public struct PclSizeF
    {
        public PclSizeF(float width, float height) : this()
        {
            Width = width;
            Height = height;
        }

        public bool IsEmpty
        {
            // Empty only when both are exactly zero, so 0 by 5 is not empty.
            get { return Width == 0f && Height == 0f; }
        }

        public float Width { get; set; }
        public float Height { get; set; }
    }
}
