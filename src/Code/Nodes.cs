namespace LanveNex
{
    public static class Nodes
    {
        public static void AddNodes()
        {
        }
    }
}
