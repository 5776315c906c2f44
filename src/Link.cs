/*
 * Stores a URL and opens it on request, doing nothing before SetLink.
 */
using UnityEngine;

public class Link : MonoBehaviour 
{
	private string link;

	public void SetLink(string newLink)
	{
		link = newLink;
	}

	public void LaunchLink()
	{
		if (link != null) {
			Application.OpenURL (link);
		}
	}
}
