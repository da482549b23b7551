using UnityEngine;

public static class RandomHelper
{
    /// <summary>
    /// Range(0, 100) yields 0..99, so 0 never succeeds, 50 succeeds on half the draws and 100 always.
    /// </summary>
    public static bool RandResult(int probabilityOK)
    {
        int rand = UnityEngine.Random.Range(0, 100);
        return rand < probabilityOK;
    }
    /// <summary>
    /// Same rule on 0..999: a value of 5 succeeds on 5 of 1000 draws.
    /// </summary>
    public static bool RandResult1In1000(int probability1In1000OK)
    {
        int rand = UnityEngine.Random.Range(0, 1000);
        return rand < probability1In1000OK;
    }
    /// <summary>
    /// Steps of 0.01 from 0 to 1 inclusive.
    /// </summary>
    public static float RandParcValueZeroToOneHundred()
    {
        int rand = UnityEngine.Random.Range(0, 101);
        return rand / 100f;
    }
    /// <summary>
    /// Example: min 2, max 4, draw 0.25 gives 2.5; max itself can be returned.
    /// </summary>
    public static float GetRandomizedValueFromMinToMax(float min, float max)
    {
        float diff = max - min;
        float parc = RandParcValueZeroToOneHundred();
        return parc * diff + min;
    }

    public static float GetRandPosNegFloat()
    {
        return (RandomHelper.RandResult(50)) ? 1 : -1;
    }
}
