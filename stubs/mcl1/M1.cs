// Stands in for m1.M1 in mcl1.dll, the licence component that checks a product's licence.
// No licence can be had here, so it always refuses: V() gives 0 (callers take 2 or more as
// licensed). The product then runs in its demo mode.
namespace m1
{
	public class M1
	{
		public M1(string appId, int id, int p)
		{
		}

		public int V()
		{
			return 0;
		}
	}
}
