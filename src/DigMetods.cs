using UnityEngine;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public static class DigMetods
{
    //разворачивает патч в противоположном направлении
    public static Vector3[] InversePatch(Vector3[] oldPatch)
    {
        Vector3[] newArray = new Vector3[oldPatch.Length];
        for (int i = 0; i < oldPatch.Length; i++)
        {
            // Element i is taken from index Length-1-i; for length 4: 0←3, 1←2, 2←1, 3←0.
            newArray[i] = oldPatch[DigMetods.Upend(i, oldPatch.Length - 1)];
        }
        return newArray;
    }

    public static int ConvertBoolToInt(bool isBool)
    {
        if(isBool)
        { return 1; }
        return 0;
    }

    /// <summary>
    /// Only exactly 1 maps to true; 2 or -1 map to false.
    /// </summary>
    public static bool ConvertIntToBool(int valueInt)
    {
        if (valueInt == 1)
        { return true; }
        return false;
    }

    public static float Upend(float value,float maxValue)
    {
        return maxValue - value;
    }
    public static int Upend(int value, int maxValue)
    {
        return maxValue - value;
    }

    // возвращает true при совпадении шанса
    public static bool RandomUse(int percent)
    {
        // Draws 0..99 (100 values), so percent 50 succeeds with 50 of 100 outcomes;
        // percent 0 never succeeds and 100 or more always does.
        int randomValue = UnityEngine.Random.Range(0, 100);
        if(randomValue >= percent)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    // Высчитывает цифровое значение от процентного соотношения
    public static float PercentToNumber(this float percent, float fullValue)
    {
        // Example: 25 percent of 80 is 80 * 25 / 100 = 20.
        float targetValue = fullValue * percent / 100;
        return targetValue;
    }

    // Высчитывает процентное соотношение переданого значения
    public static float NumberToPercent(float targetValue, float fullValue)
    {
        // Example: 20 of 80 is 20 * 100 / 80 = 25 percent. A fullValue of 0 gives infinity or NaN.
        float percent = (targetValue * 100) / fullValue;
        return percent;
    }

    //Вычисляет разницу углов между векторами
    public static float AngleDifferenceVectors(Vector2 oldDirection, Vector2 newDirection)
    {
        Vector2 newPerpendicular = PerpendicularForVector(newDirection); // вычисляем перпендикулярный вектор для нового направления
        float angleVectos = Vector2.Angle(oldDirection, newDirection); // Вычисляем угол между векторами
        // вычисляем разворачивающую функцию
        float stepFunc;
        // Vector2.Angle is unsigned (0..180); the sign comes from which side of the new
        // direction's perpendicular the old direction lies on.
        if (Vector2.Dot(oldDirection, newPerpendicular) > 0)
        { stepFunc = 1; }
        else
        { stepFunc = -1; }
        // возвращаем переменный угол
        return stepFunc * angleVectos;
    }

    public static float AngleDifferenceVectors(Vector3 oldDirection, Vector3 newDirection)
    {
        // The cross product with up lies in the XZ plane, so it is kept whole for the dot test.
        Vector3 newPerpendicular = Vector3.Cross(Vector3.up, newDirection); // вычисляем перпендикулярный вектор для нового направления
        float angleVectos = Vector3.Angle(oldDirection, newDirection); // Вычисляем угол между векторами
        // вычисляем разворачивающую функцию
        float stepFunc;
        if (Vector3.Dot(oldDirection, newPerpendicular) > 0)
        { stepFunc = 1; }
        else
        { stepFunc = -1; }
        // возвращаем переменный угол
        return stepFunc * angleVectos;
    }

    private static float InvertSign(float value)
    {
        // Zero counts as positive for Mathf.Sign, so 0 maps to -1 and InvertValue(0) stays 0.
        if (Mathf.Sign(value) == -1)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    public static float InvertValue(float value)
    {
        // Returns the value with its sign flipped: 3 → -3, -3 → 3.
        return Mathf.Abs(value) * InvertSign(value);
    }
    public static Vector2 InvertVector(Vector2 vector)
    {
        return new Vector2(InvertValue(vector.x), InvertValue(vector.y));
    }

    // Возвращает перепендикулярный вектор по отношению к передаваемому
    public static Vector2 PerpendicularForVector(Vector2 vector, bool rotateRight = true)
    {
        if (rotateRight)
        {
            // (1, 0) → (0, -1) and (-1, 0) → (0, 1).
            return new Vector2(vector.y, InvertValue(vector.x));
        }
        else
        {
            return new Vector2(InvertValue(vector.y), vector.x);
        }
    }

    public static IEnumerator RealWaintSeconds(float timeDelay)
    {
        // Uses unscaled real time, so the wait continues while Time.timeScale is 0.
        float startTime = Time.realtimeSinceStartup;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (Time.realtimeSinceStartup > startTime + timeDelay)
            {
                break;
            }
        }
    }

    // searching components with 'SkillProperty' in game object
    public static PropertySkill[] GetComponentsPropertySkill(GameObject searchingObject)
    {
        //list of components in default object
        List<PropertySkill> FundSkillProperty = new List<PropertySkill>();
        // The list includes the searched object itself, so its own PropertySkill is returned too.
        GameObject[] allObjects = GetAllObjectInChildrens(searchingObject);
        foreach (GameObject find in allObjects)
        {
            // If we find the desired component, then add it in the list
            if (find.GetComponent<PropertySkill>())
                FundSkillProperty.Add(find.GetComponent<PropertySkill>());
        }
        //Result
        return FundSkillProperty.ToArray();
    }

    // returns list what containe all child object in “objetOfSearch”
    public static GameObject[] GetAllObjectInChildrens(GameObject objetOfSearch)
    {
        List<GameObject> allObjecstInScene = new List<GameObject>();
        List<GameObject> unCheackedObject = new List<GameObject>();
        List<GameObject> additionalGameObjectList = new List<GameObject>();
        //add target in list of uncheacked objects
        unCheackedObject.Add(objetOfSearch);
        // Breadth-first: each pass replaces the frontier with the children of the previous level,
        // ending when a level has no children.
        while (unCheackedObject.Count > 0)
        {
            //clear buffer list
            additionalGameObjectList.Clear();
            // searching childrens in uncheacked objects
            foreach (GameObject obj in unCheackedObject)
            {
                additionalGameObjectList.AddRange(GetChildrens(obj));
            }
            // clear list of uncheacked objects
            unCheackedObject.Clear();
            //change list uncached objects
            unCheackedObject.AddRange(additionalGameObjectList);
            // add uncached objects in exit list
            allObjecstInScene.AddRange(additionalGameObjectList);
        }
        //add target in exit list
        allObjecstInScene.Add(objetOfSearch);
        //exit list
        return allObjecstInScene.ToArray();
    }

    // return list what cointe all childrens in parent game object
    static List<GameObject> GetChildrens(GameObject objetOfSearch)
    {
        List<GameObject> objectsInList = new List<GameObject>();
        for (int i = 0; i < objetOfSearch.transform.childCount; i++)
        {
            objectsInList.Add(objetOfSearch.transform.GetChild(i).gameObject);
        }
        return objectsInList;
    }

    // convert enum 'TypeElement' to color
    public static Color ElementToColor(TypeElement element)
    {
        if (element == TypeElement.none)
        {
            return Color.white;
        }
        if (element == TypeElement.air)
        {
            return Color.cyan;
        }
        if (element == TypeElement.darkness)
        {
            return Color.magenta;
        }
        if (element == TypeElement.earth)
        {
            return Color.green;
        }
        if (element == TypeElement.fire)
        {
            return Color.red;
        }
        if (element == TypeElement.light)
        {
            return Color.yellow;
        }
        if (element == TypeElement.water)
        {
            return Color.blue;
        }
        // Any element without a branch also maps to white.
        return Color.white;
    }

    // mix two texures in proportion “mix”
    public static Texture2D MixTexures(Texture2D first, Texture2D second, float mix)
    {
        // Only values above 1 are clamped; Color.Lerp clamps values below 0 itself. The second
        // texture must have at least as many pixels as the first.
        if (mix > 1) { mix = 1; }
        Color[] firstColorArray = first.GetPixels();
        Color[] secondColorArray = second.GetPixels();
        Color[] colorArray = new Color[firstColorArray.Length];
        for (int i = 0; i < colorArray.Length; i++)
        {
            colorArray[i] = Color.Lerp(firstColorArray[i], secondColorArray[i], mix);
        }

        Texture2D newTexture = new Texture2D(first.width, first.height);
        newTexture.SetPixels(colorArray);
        newTexture.Apply();
        return newTexture;
    }

    public static IEnumerator CorontineChangeTimeScale(float time, float targetTimeScale)
    {
        // The step count is time divided by the frame duration, then one timeScale step is
        // applied per frame.
        float countSteps = time / Time.deltaTime;
        float startTimeScale = Time.timeScale;
        for (int i = 0; i < countSteps; i++)
        {
            // With a step count of exactly 1 the divisor is 0.
            float mix = i / (countSteps - 1);
            yield return new WaitForEndOfFrame();
            Time.timeScale = Mathf.Lerp(startTimeScale, targetTimeScale, mix);
        }
    }

    public static float CalculateCoefficient(float targetValue, float minValue, float maxValue)
    {
        // Maps minValue→0 and maxValue→1, without clamping; equal bounds divide by zero.
        return (targetValue - minValue) / (maxValue - minValue);
    }

    public static StreamWriter GetStreamWriter(string nameFile, TypeFormat typeFormat = TypeFormat.txt)
    {

        string MyPath = "C:/debug/";
        string format = "." + typeFormat.ToString();
        string FilePath = MyPath + nameFile + format;
        // FileMode.Create overwrites an existing file; the caller owns the writer and must close
        // it.
        return new StreamWriter(new FileStream(FilePath, FileMode.Create, FileAccess.Write), Encoding.Default);
    }
    public static StreamReader GetStreamReader(string nameFile, TypeFormat typeFormat = TypeFormat.txt)
    {

        string MyPath = "C:/debug/";
        string format = "." + typeFormat.ToString();
        string FilePath = MyPath + nameFile + format;
        return new StreamReader(new FileStream(FilePath, FileMode.Open, FileAccess.Read), Encoding.Default);
    }

    // split the string for two substrings before first digital symbol and after this
    public static string[] SplitByNumbers(string sourceString)
    {
        char[] digitals = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
        // When there is no digit, IndexOfAny returns -1 and Substring throws. Example: "wave12" →
        // "wave", "12".
        int index = sourceString.IndexOfAny(digitals);
        return new string[] { sourceString.Substring(0, index), sourceString.Substring(index, sourceString.Length - index) };
    }

    /// <summary>
    /// нужна для того, чтобы в Editor prefabs, можно было обновлять переменные созданные в нем
    /// данный метод вызывается в update если нужно
    /// </summary>
    public static void SetDirtyPrefabs<TValue>(TValue targetObject)
    {
        Debug.LogWarning("this metod use only editor");
    }

    //coorutine what wait seconds; if beheviour disable - wait will stop
    public static IEnumerator WaitTimeIfEnable(MonoBehaviour source, float timeWait)
    {
        float timeProcess = 0;
        // Time accumulates only on frames where the behaviour is enabled, so disabling it pauses
        // the countdown without ending it.
        while (timeProcess < timeWait)
        {
            yield return new WaitForEndOfFrame();
            if (source.enabled)
            {
                timeProcess += Time.deltaTime;
            }
        }
    }

    public enum TypeFormat
    {
        txt,
        csv
    };
}
