/*
 * On start, sets the scene skybox to skymat and loads the texture named by textureName from
 * Resources into tex. CreateCubeMap separately builds a 2×2 cubemap with every face filled red and
 * stores it in cubemap.
 */
using UnityEngine;

public class SkyboxAssembler : MonoBehaviour
{
	public string textureName;
	public Material skymat;
	public Cubemap cubemap;
	Texture tex;

	void Start ()
	{
		CreateSkyBox();
	}

	void CreateSkyBox()
	{
		tex = Resources.Load(textureName, typeof(Texture)) as Texture;
		RenderSettings.skybox = skymat;
	}

	void CreateCubeMap()
	{
		Cubemap cube;

		cube = new Cubemap(2, TextureFormat.RGBA32, false);
		cube.name = "SkyBox_CubeMap";
		cube.filterMode = FilterMode.Bilinear;

		// Each face is written pixel by pixel over its 2×2 grid.
		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.NegativeX, j, k, Color.red);

		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.NegativeY, j, k, Color.red);

		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.NegativeZ, j, k, Color.red);

		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.PositiveX, j, k, Color.red);

		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.PositiveY, j, k, Color.red);


		for (int j = 0; j < 2; j++)
			for (int k = 0; k < 2; k++)
				cube.SetPixel(CubemapFace.PositiveZ, j, k, Color.red);

		// Apply uploads all six faces at once after every pixel is set.
		cube.Apply();

		cubemap = cube;
	}

	void OnGUI()
	{

	}
}
