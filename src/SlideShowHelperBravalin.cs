using UnityEngine;
using System.Collections;

public class SlideShowHelperBravalin : MonoBehaviour {

public UITexture TargetObjectTexture;

/// <summary>
/// Any value other than 1, 2 or 3 leaves fileName and ImageArray null, so page turns do nothing.
/// </summary>
public int MagzineIndex =1; 
string persistantPath ;
int indexCurrentImage =0;

Texture2D[] ImageArray;
string[] fileName;
Texture2D defaultImage;
Texture2D shownImage;

/// <summary>
/// False while a file is loading, true once a page has been shown.
/// </summary>
bool isReady = false;

	// Use this for initialization
	void Start () 
	{
		persistantPath = "file://" +Application.persistentDataPath + "/";
		loadImages();
	}

	public void NextImage()
	{
		indexCurrentImage = indexCurrentImage + 1;
		
		// Wrap example: list 1 has 18 files, so index 17 + 1 = 18 > 17 resets to 0.
		if(ImageArray!=null && indexCurrentImage > ImageArray.Length -1)
		{
			indexCurrentImage = 0;
		}
		
		if(ImageArray!=null)
		{
			// Each page turn starts its own coroutine, even if an earlier one is still loading.
			StartCoroutine(LoadTextures());
		}
	}

	public void PreviousImage()
	{
		indexCurrentImage = indexCurrentImage -1;
		
		if(ImageArray!=null && indexCurrentImage <0)
		{
			indexCurrentImage = ImageArray.Length - 1;
		}
		if(ImageArray!=null)
		{
			StartCoroutine(LoadTextures());
		}
	}

	void loadImages()
	{
		switch(MagzineIndex)
		{
			case 1:
				fileName = new string[]{	"SC0203.png",
										"SC0405R1.png",
										"SC0607.png",
										"SC0809.png",
										"SC1011.png",
										"SC1213.png",
										"SC1415.png",
										"SC1617.png",
										"SC1819.png",
										"SC2021.png",
										"SC2223.png",
										"SC2425.png",
										"SC2627.png",
										"SC2829.png",
										"SC3031.png",
										"SC3233R1.png",
										"SCCOVERFRBKR1.png",
										"SCIFC01.png"	};
				// Sized to fileName so the wrap checks use the list length.
				ImageArray = new Texture2D[fileName.Length];
				break;
				
			case 2:
				fileName = new string[]{	
					
								"SCCoastalStretch12.png",
								"SCCoastalStretch34.png",
								"SCCoastalStretch56.png",
								"SCCoastalStretch78R1.png",
								"SCCoastalStretchR2.png",
								"SCDesertLands12R1.png",
								"SCDesertLands34.png",
								"SCDesertLands56.png",
								"SCDesertLands78.png",
								"SCDesertLandsR2.png",
								"SCHeritageSites12R1.png",
								"SCHeritageSites34.png",
								"SCHeritageSites56.png",
								"SCHeritageSites78.png",
								"SCHeritageSitesR2.png",
								"SCIntrotraveldiarypageR1.png",
								"SCmetallicpaintproduct0102R1.png",
								"SCmetallicpaintproduct0304.png",
								"SCmetallicpaintproductrevised.png",
								"SCMetroMarvels12.png",
								"SCMetroMarvels34.png",
								"SCMetroMarvels56R1.png",
								"SCMetroMarvels78R1.png",
								"SCMetroMarvelsR1.png",
								"SCmountainRegions12R1.png",
								"SCmountainRegions34R1.png",
								"SCmountainRegions56.png",
								"SCmountainRegions78.png",
								"SCmountainRegionsR2.png",
								"SCproductpage.png",
								"SCSacred-Places34R2.png",
								"SCSacredPlaces12R1.png",
								"SCSacredPlaces56R2.png",
								"SCSacredPlaces78R2.png",
								"SCSacredPlacesR1.png"							
								};
								
								ImageArray = new Texture2D[fileName.Length];
								break;
				
			case 3: 
				fileName =  new string[]{	"SC0203.png",
											"SC0405.png",
											"SC0607.png",
											"SC0809.png",
											"SC1011.png",
											"SC1213.png",
											"SC1415.png",
											"SC1617.png",
											"SC1819.png",
											"SC2021.png",
											"SC2223.png",
											"SC2425.png",
											"SC2627.png",
											"SC2829.png",
											"SC3031.png",
											"SC32IBC.png",
											"SCCOVERFRBK.png",
											"SCIFC01.png"	};
				ImageArray = new Texture2D[fileName.Length];
				break;
			default : break;
				
		}
	}
	
	IEnumerator LoadTextures()
	{
		isReady = false ;
		// The file name is read before the first yield, so this coroutine loads the page that was
		// current when it was started.
		WWW imgfile = new WWW(persistantPath + fileName[indexCurrentImage]);
		yield return imgfile;
       	
		if (imgfile.error == null && imgfile.isDone)
		{
			print("Path: " + persistantPath + fileName[indexCurrentImage] +"  Down:- " + imgfile.progress);
           	// The 1024x1024 size is only a starting size, because LoadImageIntoTexture resizes the
           	// texture to the loaded image.
           	Texture2D imgtexture = new Texture2D(1024, 1024, TextureFormat.ARGB32, false);
			imgfile.LoadImageIntoTexture(imgtexture);
			// A new texture is made for every page turn; the one made for the previous page is destroyed.
			if (shownImage != null)
			{
				Destroy(shownImage);
			}
			shownImage = imgtexture;
			// Set on the UITexture itself, whereas SlideShowHelper sets its material's texture.
			TargetObjectTexture.mainTexture = imgtexture;
			
			imgfile = null;
			isReady = true;
		}
		else if (imgfile.error != null)
		{
	   		// On error the previous page stays shown and isReady stays false.
	   		print("Error:-" + imgfile.error );
		}
	}
}
