/// <summary>
/// A lazily created single shared instance holds one integer, read by getFromScene and written by
/// setFromScene; it starts at zero.
/// </summary>
public class MyStaticClass
{
	private static MyStaticClass myStaticClass = null;

	private int fromARScene;

	public static MyStaticClass getInstance()
	{
		if (MyStaticClass.myStaticClass == null)
		{
			MyStaticClass.myStaticClass = new MyStaticClass();
		}
		return MyStaticClass.myStaticClass;
	}

	public int getFromScene()
	{
		return this.fromARScene;
	}

	public void setFromScene(int fromARScene)
	{
		this.fromARScene = fromARScene;
	}
}
