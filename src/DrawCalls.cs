using UnityEngine;
using AnimationOrTween;
using NativeDialogModes;
