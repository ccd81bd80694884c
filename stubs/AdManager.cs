// Stand-in for the game's ad service, which is not rebuilt here: it shows no ad and prints that one was asked for.
public class AdManager {
	public static AdManager instance = new AdManager ();

	public void ShowAd () { System.Console.WriteLine ("ad: asked for (stand-in, none is shown)"); }
}
