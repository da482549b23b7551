using UnityEngine;

public class TimeHelper {

	public const float frameRateBase = 60f;
	public const float deltaTimeBase = 1.0f / frameRateBase;

	// Te convierte valores "base", para un deltatime medio de 60fps a un valor pensado en el tiempo entre frames
	public static float ConvertToTimedValue (float baseValue) {

		// Scales a per-frame value tuned at 60 fps by the real frame time; at 30 fps deltaTime ≈
		// 0.0333 gives mul ≈ 2, doubling the value.
		float mul = (Time.deltaTime / deltaTimeBase);
		return baseValue * mul;
	}
}
