// Stand-in host: the engine player's part (levels, frames, typed commands); to be written by the lead.
static class Program
{
	static void Main(string[] args)
	{
	}
}
