/*
 * Builds by hand, in MakeGuide, the scene objects a tutorial guide reads, and gives the test
 * classes the pieces they inspect. The fields of the guide, of its animated text and of its board
 * controller are filled by name through Set. The objects built are kept in protected fields so
 * tests can read their state. Tap, TapToTheLast, Demo and Event stand for the player's and the
 * animator's input; they read the objects MakeGuide builds, so it has to run before them.
 */
using System.Linq;
using Spine.Unity;
using Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

/// <summary>
/// The tutorial prefab as a scene holds it: the guide under its root, with its speech bubble and text, the demo board
/// of 16 bubbles and their particles, the shot, cannon, aiming dot, overlay, bird, minion and demo animator.
/// </summary>
public abstract class TutorialTest : LevelTest
{
	/// <summary>
	/// Every sprite, colour and gradient is a distinct instance, so Assert.Same and Assert.Equal in
	/// the tests show which index was picked. Colour i has red i/10, so colors[3] is (0.3, 0, 0).
	/// </summary>
	protected readonly Sprite[] sprites = Enumerable.Range(0, 24).Select(i => new Sprite()).ToArray();
	protected readonly Color[] colors = Enumerable.Range(0, 11).Select(i => new Color(i / 10f, 0, 0)).ToArray();
	protected readonly Gradient[] gradients = Enumerable.Range(0, 10).Select(i => new Gradient()).ToArray();
	protected TutorialGuide guide;
	/// <summary>
	/// Kept as object because the guide's board controller is fetched by reflection and its fields
	/// are set by name.
	/// </summary>
	protected object board;
	protected Bubble[] bubbles;
	protected Bubble shot;
	protected GameObject root, speech, overlay, box, shooter, minion, bird, tap, hand, shotParticle, particlesParent, drops, dropParticles;
	protected GameObject[] particles;
	protected WelrinorText text;
	protected Image overlayImg;
	protected WelrinorButtonInteractable highlight;
	protected Animator demo;
	protected CanvasGroup fade;
	protected SpriteRenderer dot;
	protected Canon canon;

	protected Bubble MakeBubble(Component parent, string name)
	{
		// Each bubble gets a SpriteRenderer, the shared sprites, and a hidden Power child whose
		// Animator is given to the bubble as its power.
		Bubble bubble = Child(parent, name, typeof(SpriteRenderer)).AddComponent<Bubble>();
		GameObject power = Child(bubble, "Power", typeof(Animator));
		power.SetActive(false);
		Set(bubble, "sprites", sprites, "power", power.GetComponent<Animator>());
		return bubble;
	}

	/// <summary>A burst effect: its particle system (child 0) with a glow sprite two levels under it.</summary>
	static GameObject Particle(Component parent)
	{
		GameObject particle = Child(parent, "Particle");
		GameObject system = Child(particle.transform, "System", typeof(ParticleSystem));
		Child(Child(system.transform, "Glow").transform, "Sprite", typeof(SpriteRenderer));
		return particle;
	}

	static GameObject Hidden(Component parent, string name, params System.Type[] components)
	{
		// Creates the child and deactivates it, for objects the guide is expected to show itself.
		GameObject go = Child(parent, name, components);
		go.SetActive(false);
		return go;
	}

	protected void MakeGuide()
	{
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		root = new GameObject("Tutorial");
		guide = Child(root.transform, "Guide").AddComponent<TutorialGuide>();
		speech = Hidden(guide, "Speech", typeof(TweenMe));
		// The text, the tap prompt and the text container go into the guide's animatedText, which
		// is read back through Get and filled in place.
		Set(Get<object>(guide, "animatedText"), "welrinorText", text = Text(guide), "tapObj", tap = Child(guide, "Tap"),
			"textContainer", Child(guide, "Container", typeof(LayoutElement)).GetComponent<LayoutElement>());
		GameObject boardObj = Hidden(guide, "Board");
		bubbles = Enumerable.Range(0, 16).Select(i => MakeBubble(boardObj.transform, "Bubble" + i)).ToArray();
		// Lays the 16 bubbles on a 4 by 4 grid: bubble i sits at (i % 4, i / 4), so bubble 6 is at
		// (2, 1).
		for (int i = 0; i < 16; i++)
			bubbles[i].transform.localPosition = new Vector3(i % 4, i / 4, 0);
		particlesParent = Hidden(boardObj.transform, "Particles");
		particles = Enumerable.Range(0, 16).Select(i => Particle(particlesParent.transform)).ToArray();
		board = Get<object>(guide, "boardController");
		Set(board, "particleColorLifeTime", gradients, "particleGlowColor", colors, "bubbles", bubbles, "particles", particles,
			"dropPosition", new Vector3(0, -5, 0), "bubbleBoardObj", boardObj, "particlesParent", particlesParent,
			"dropBubbleParent", (drops = Child(boardObj.transform, "Drops")).transform,
			"dropParticleParent", (dropParticles = Hidden(boardObj.transform, "DropParticles")).transform, "shootBubble", shot = MakeBubble(guide, "Shot"),
			"bubbleToShootParticle", shotParticle = Particle(guide).transform.GetChild(0).gameObject, "bombParticle", Child(guide, "Bomb"));
		shooter = Hidden(guide, "Shooter");
		// The cannon sits two levels under the hidden shooter, so it is inactive until the shooter
		// is shown.
		canon = Child(Child(shooter.transform, "Base").transform, "Canon", typeof(ParticleSystem)).AddComponent<Canon>();
		TutorialArrowController arrows = Child(guide, "Arrows").AddComponent<TutorialArrowController>();
		dot = Child(arrows, "Dot", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		Set(canon, "particleColors", colors);
		Set(arrows, "dotColors", colors);
		overlayImg = Child(guide, "OverlayImage", typeof(Image), typeof(WelrinorButtonInteractable)).GetComponent<Image>();
		highlight = Child(guide, "Highlight", typeof(WelrinorButtonInteractable)).GetComponent<WelrinorButtonInteractable>();
		minion = Hidden(guide, "Minion");
		// The minion's skeleton has only the Idle and Lose animations that the dragon demo checks.
		minion.AddComponent<SkeletonAnimation>().skeletonDataAsset = Skeleton(new[] { "Idle", "Lose" });
		// The demo animator carries the AnimationEventListener that Event calls into.
		demo = Child(guide, "Demo", typeof(Animator), typeof(AnimationEventListener)).GetComponent<Animator>();
		Set(guide, "speechBubble", speech.GetComponent<RectTransform>(), "animatedTutBox", box = Hidden(guide, "Box"),
			"spriteBox", Child(guide, "Sprites"), "canon", canon, "tutorialArrowController", arrows,
			"overlaybg", overlay = Hidden(guide, "Overlay", typeof(RectTransform)), "pointingHand", hand = Child(guide, "Hand"),
			"overlayImg", overlayImg, "boostMaterial", new Material(), "swapMaterial", new Material(), "normalMaterial", new Material(),
			"hightlightButton", highlight, "startPoint", Point(guide, -5, 0), "endPoint", Point(guide, 0, 0), "entryDuration", 1f,
			"animatedGuide", Child(guide, "Character"), "babyBirdItem", bird = Hidden(guide, "Bird", typeof(Animator)),
			"birdInitialPosition", Point(guide, 0, 0), "fadeCanvasG", fade = Child(guide, "Fade").AddComponent<CanvasGroup>(),
			"minionObj", minion, "spineAnimation", minion.GetComponent<SkeletonAnimation>(), "attackingPoint", Point(guide, 3, 3),
			"tutorialAnimCtrl", demo);
		// The fade starts transparent; the tests then watch it go to 1 and back to 0 after a shot.
		fade.alpha = 0;
	}

	/// <summary>The player taps the overlay.</summary>
	protected void Tap() { overlayImg.GetComponent<WelrinorButtonInteractable>().FireClick(); }

	/// <summary>Shows the tutorial and taps through its messages, each typed out, until its demo starts.</summary>
	protected void Demo(TutorialType type)
	{
		// The 1.5 s lets the guide slide in before the taps; after the last message, 1.2 s more
		// passes before the tests fire the demo's events with Event.
		MakeGuide();
		guide.Show(type);
		Player.RunFor(1.5f);
		TapToTheLast();
		Player.RunFor(1.2f);
	}

	/// <summary>Taps, each message typed out, until the last one opens the demo box.</summary>
	protected void TapToTheLast()
	{
		// Each round waits 2 s so the message is fully typed, since a tap during typing only
		// completes it. The loop stops once the box opens or after 12 taps.
		for (int i = 0; i < 12 && !box.activeSelf; i++)
		{
			Player.RunFor(2f);
			Tap();
			Player.Frame();
		}
	}

	/// <summary>The demo clip's animation event, as the animator sends it.</summary>
	protected void Event(int index) { demo.GetComponent<AnimationEventListener>().AnimationEvent(index); }
}
