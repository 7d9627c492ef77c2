/*
 * A mutable holder for two values of independent types, set through the constructor or the
 * properties.
 */
namespace MyApplication
{
	public class Pair<F,S>
	{
		public F First { get; set; }
		public S Second{ get; set; }

		public Pair()
		{
        }
        public Pair(F first, S second)
		{
            First = first;
            Second = second;
        }
    }
}
