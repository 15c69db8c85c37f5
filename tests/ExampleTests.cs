/*
 * Loads the Examples scene and exercises its sample components one after another in a single
 * method, using clicks, drags, pointer moves and colour picks sent to a Session. It ends by
 * returning to the start menu.
 */
using UnityEngine;
using Xunit;

// The NGUI example components in the examples' scene.
public class ExampleTests
{
	[Fact]
	public void ExampleComponentsDoWhatTheirFilesSay()
	{
		using Session s = new Session();
		s.Run("load Examples", "wait 0.5");
		// A click at offset 20,0 on the link opens a URL; one at -40,0 opens none, so only part of
		// the label links.
		Assert.Contains("[url] https://example.com/kana", s.Run("click Examples/Link 20 0"));
		Assert.DoesNotContain("[url]", s.Run("click Examples/Link -40 0"));

		Transform eye = s.Find("Examples/Eye").transform, ball = s.Find("Examples/Ball").transform;
		// A dot product above 0.99 between the eye's forward and the direction to the ball puts
		// them within about 8 degrees.
		Assert.True(Vector3.Dot(eye.rotation * Vector3.forward, (ball.position - eye.position).normalized) > 0.99f);

		s.Run("point 1080 960", "wait 1.2");
		// After pointing at 1080,960 for 1.2 seconds, the camera's yaw sits at 5 degrees.
		Assert.Equal(5f, s.Find("Examples/Camera").transform.localRotation.eulerAngles.y, 0);

		s.Run("drag Examples/Shelf/Item Examples/Link");
		Assert.True(s.Shown("Examples/Shelf/Item"));
		s.Run("drag Examples/Shelf/Item Examples/Surface");
		Assert.False(s.Shown("Examples/Shelf/Item"));
		Transform placed = s.Find("Examples/Surface/Placed(Clone)").transform;
		Assert.Equal(s.Find("Examples/Surface").transform.position, placed.position);
		Assert.Equal(90f, placed.rotation.eulerAngles.x, 1);

		s.Run("color Examples/Picker 1 0 0");
		Assert.Equal("#ff0000", s.Find("Examples/Swatch").GetComponent<UISprite>().color.ToString());

		UITexture photo = s.Find("Examples/Photo").GetComponent<UITexture>();
		Assert.EndsWith("rabbit_1_1.png", photo.mainTexture.name);
		Assert.Equal(256, photo.width);

		s.Run("click Examples/BackHome", "wait 0.5");
		Assert.True(s.Shown("UI/StartMenu/Start"));
		Assert.False(s.Shown("Examples"));
		// Keeper lives in the DontDestroyOnLoad scene, so it survives the return home.
		Assert.Equal("DontDestroyOnLoad", s.Find("Keeper").scene.name);
	}
}
