// Stand-in for the Partytrack install tracker: nothing is tracked or sent.
public static class Partytrack
{
	public static void start(int appId, string appKey) { }
}
