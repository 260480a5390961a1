/*
 * A plain integer X/Y pair; ToString gives "X=3, Y=7" when X is 3 and Y is 7.
 */
namespace ByteScout.DocumentParser
{
    internal class StructureCoordinates
    {
        public int X { get; set; }
        public int Y { get; set; }

        public override string ToString()
        {
            return string.Format("X={0}, Y={1}", X, Y);
        }
    }
}
