/*
 * Mutable holder for one client's catalogue fields, written only through the Set methods.
 */
using UnityEngine;

public class ClientCatalogueData
{
	public string clientID {get;private set;}
	public string clientName {get;private set;}
	public string accessKey {get;private set;}
	public string secreteKey {get;private set;}
	public string logoUrl {get;private set;}

	public void SetclientID(string id) {this.clientID = id;}
	public void SetclientName(string name) {this.clientName = name;}
	public void SetaccessKey(string key) {this.accessKey = key;}
	public void SetsecreteKey(string key) {this.secreteKey = key;}
	public void SetlogoUrl(string url) 
	{
		// Quotes become spaces, then Trim drops the outer ones, so a quoted a.png gives a.png.
		url			= url.Replace('"' ,' ');
		url			= url.Trim();
		this.logoUrl = url;
	}

}
