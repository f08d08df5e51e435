// Stand-in for UniClipboard (the OS clipboard): the text is kept in this process.
public static class UniClipboard
{
	public static string value { get; set; }
}
