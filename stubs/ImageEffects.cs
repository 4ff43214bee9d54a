// Stand-in for Unity's image effects (the post-processing that GameOptions switches on its camera):
// a renderer's work, so each is a plain behaviour that can be enabled and disabled.
using UnityEngine;

public class AntialiasingAsPostEffect : MonoBehaviour { }

public class FastBloom : MonoBehaviour { }

public class AmbientObscurance : MonoBehaviour { }

public class ColorCorrectionCurves : MonoBehaviour { }

public class DepthOfField34 : MonoBehaviour { }

public class Vignetting : MonoBehaviour { }
