/*
 * Fetches one target's JSON metadata and copies it into the CloudTargetClass singleton. Start arms
 * isLoadingTargetData, and Update then calls ParseMetadata_new every frame with a fixed file name.
 * The first call opens the request, and later calls only check whether it has finished. Once it
 * has, the response is parsed, the fields for its AR type are stored, loading stops and the
 * request is disposed.
 */
using System;
using UnityEngine;
public class TempTarget : MonoBehaviour
{
	private WWW mJsonTargetInfo;

	private bool isLoadingTargetData;

	/// <summary>
	/// Makes sure only the first ParseMetadata_new call creates a request; later calls reuse
	/// mJsonTargetInfo.
	/// </summary>
	private bool mIsJSONRequested;

	private void Start()
	{
		this.mIsJSONRequested = false;
		this.isLoadingTargetData = true;
	}

	private void Update()
	{
		if (this.isLoadingTargetData)
		{
			this.ParseMetadata_new("JaldazaCar.txt");
		}
	}

	private void ParseMetadata_new(string inputparam)
	{
		if (inputparam.Length <= 0 || inputparam == null)
		{
			Debug.Log("input param incorrect values");
			return;
		}
		// The file name is appended to a fixed base URL.
		string targetUrl = "http://192.168.1.108/unityData/DorretecShowcase/AR/ClientCatalogue/ShowCase/TargetAdmin/" + inputparam;
		Debug.Log("targetUrl" + targetUrl);
		if (!this.mIsJSONRequested)
		{
			this.mJsonTargetInfo = new WWW(targetUrl);
			this.mIsJSONRequested = true;
		}
		// progress reaches 1 once the request has ended, whether with data or with an error, so
		// both outcomes are handled inside.
		if (this.mJsonTargetInfo.progress >= 1.0)
		{
			Debug.Log("URL :- " + this.mJsonTargetInfo.url);
			if (this.mJsonTargetInfo.error == null)
			{
				JSON json = new JSON();
				json.serialized = this.mJsonTargetInfo.text;
				// If parsing or the cast throws, isLoadingTargetData stays true and the same
				// finished response is parsed again on the next frame.
				TargetARParser targetARParser = (TargetARParser)json.ToJSON("targetDetails");
				// Type and target name are stored for every response; the branches below add
				// fields only for the four known types.
				CloudTargetClass.getInstance().setARType(targetARParser.getArType());
				CloudTargetClass.getInstance().setTargetName(targetARParser.getTargetName());
				Debug.Log("Data:- " + this.mJsonTargetInfo.text);
				// An exact string match: for example, "video" in lower case matches no branch, so
				// only the type and name are kept.
				if (targetARParser.getArType().CompareTo("VIDEO") == 0)
				{
					CloudTargetClass.getInstance().setVideoUrl(targetARParser.getVideoUrl());
					CloudTargetClass.getInstance().setTextureUrl(targetARParser.getTextureUrl());
					CloudTargetClass.getInstance().setEnablePelviviaScript(targetARParser.getDownloadToDevice());
					CloudTargetClass.getInstance().setIsAutoPlay(targetARParser.getIsAutoPlay());
				}
				else if (targetARParser.getArType().CompareTo("AUDIO") == 0)
				{
					CloudTargetClass.getInstance().setAudioUrl(targetARParser.getAudioUrl());
				}
				else if (targetARParser.getArType().CompareTo("3D") == 0)
				{
					CloudTargetClass.getInstance().setBundleURL(targetARParser.getBundleUrl());
					CloudTargetClass.getInstance().setAssetName(targetARParser.getAssetName());
					CloudTargetClass.getInstance().setDllFileUrl(targetARParser.getDllFileUrl());
					CloudTargetClass.getInstance().setDllFileName(targetARParser.getDllFileName());
					CloudTargetClass.getInstance().setDllclassName(targetARParser.getClassName());
					CloudTargetClass.getInstance().setTypeIndex(targetARParser.getTypeIndex());
					CloudTargetClass.getInstance().setImageUrl(targetARParser.getImageUrl());
					CloudTargetClass.getInstance().setWebUrl(targetARParser.getWebUrl());
					CloudTargetClass.getInstance().setAnimationName(targetARParser.getAnimationName());
					CloudTargetClass.getInstance().setPosition(targetARParser.getPosition());
					CloudTargetClass.getInstance().setScaleLocal(targetARParser.getScale());
					CloudTargetClass.getInstance().setRotation(targetARParser.getRotation());
					Debug.Log("asdasdjasd:- " + CloudTargetClass.getInstance().getAssetName());
					Debug.Log("asdasdjasd:- " + CloudTargetClass.getInstance().getWebUrl());
					Debug.Log("asdasdjasd:- " + CloudTargetClass.getInstance().getPosition());
				}
				else if (targetARParser.getArType().CompareTo("SOCIALLINKS") == 0)
				{
					CloudTargetClass.getInstance().SetShowFacebook(targetARParser.getShowFacebook());
					CloudTargetClass.getInstance().SetFacebookLink(targetARParser.getFacebookUrl());
					CloudTargetClass.getInstance().SetShowTwitter(targetARParser.getShowTwitter());
					CloudTargetClass.getInstance().SetTwitterLink(targetARParser.getTwitterUrl());
					CloudTargetClass.getInstance().SetShowGooglePlus(targetARParser.getShowGooglePlus());
					CloudTargetClass.getInstance().SetGooglePlusLink(targetARParser.getGooglePlusUrl());
					CloudTargetClass.getInstance().SetShowLinkedIn(targetARParser.getShowLinkedIn());
					CloudTargetClass.getInstance().SetLinkedInLLink(targetARParser.getLinkedInUrl());
					CloudTargetClass.getInstance().SetShowYoutube(targetARParser.getShowYoutube());
					CloudTargetClass.getInstance().SetYoutubeLink(targetARParser.getYoutubeUrl());
					CloudTargetClass.getInstance().SetShowCustom(targetARParser.getShowCustom());
					CloudTargetClass.getInstance().SetCustomLink(targetARParser.getCustomUrl());
					CloudTargetClass.getInstance().SetCustomIconLink(targetARParser.getCustomIconUrl());
				}
				// Stops Update from calling again, which also keeps the request disposed below
				// from being touched afterwards.
				this.isLoadingTargetData = false;
			}
			else
			{
				ErrorMsg.New("Error Loading Metadata", this.mJsonTargetInfo.error);
				Debug.LogError("Error downloading json");
				this.isLoadingTargetData = false;
			}
			// Reached on both success and error, after loading has been switched off.
			this.mJsonTargetInfo.Dispose();
		}
	}
}
