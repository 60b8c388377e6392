/*
 * Writes a text report on the level's automatic spawn system, then loads the next level in build
 * order. Start waits half a second of real time for the singleton before SaveDataAnalistic runs.
 * The report covers wave durations, resource figures, and the monster count and health of each
 * wave. Health is estimated by working out when each monster spawns, reading the resource at that
 * moment, and turning it into monster power and then HP.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class SpawnSystemAnalistic : MonoBehaviour 
{
    AvtomaticSpawnSystem target;

    IEnumerator Start()
    {
        // delay for singleton
        yield return StartCoroutine(RealTime.WaintRealTime(0.5f));
        target = AvtomaticSpawnSystem.i;
        // start analyz data
        if (target != null)
        {
            SaveDataAnalistic();
        }
    }

    void SaveDataAnalistic()
    {
        // is game process?
        if(Application.isPlaying == false)
        {
            return;
        }
        // formation file name
        string MyPath = "C:/debug/";
        string name = "время волн --" + Application.loadedLevelName;
        string format = ".txt";
        // The file is opened in Append mode below, so reports from earlier runs and from other
        // levels collect in the same file.
        string FilePath = MyPath + name + format;
        // create file and streamWriter
        StreamWriter sw = new StreamWriter(new FileStream(FilePath, FileMode.Append, FileAccess.Write));

        #region Инфо по времени и длительности

        sw.WriteLine("          Данные по длительности уровня");

        sw.WriteLine(FormationString(">>Время стартовой задержки", target.startTimeDelay));

        // filling the data
        for (int i = 0; i < target.waves.Length; i++)
        {
            sw.WriteLine(">>Время волны(" + (i + 1) + ") = " + target.waves[i].timeWaves + " секунд ");

            sw.WriteLine(FormationString(">>Время между волнами", target.timeBeetwenWave));
        }

        // Totals over a minute are split into minutes and seconds: 135 s gives 2 minutes, 15
        // seconds.
        if(target.timeAllWaves > 60)
        {
            int min = (int)(target.timeAllWaves / 60);
            int sec = (int)(target.timeAllWaves - min * 60);
            sw.WriteLine(">>Суммарное время волн - " + min + " минут, " + sec + " секунд");
        }
        else
        {
            sw.WriteLine(FormationString(">>Суммарное время волн", target.timeAllWaves));
        }        
        #endregion

        sw.WriteLine(string.Empty);

        #region Инфо по Игровым Ресурсам

        sw.WriteLine("          Данные по игровым ресурсам");

        sw.WriteLine("Стартовое значение енергии = " + DefenderObject.i.startResourceInScene);

        sw.WriteLine("Генерация енергии в секунду = " + DefenderObject.i.resourcePerSecond);

        // Energy for the level is the per-second rate times the total wave time; the starting
        // energy is not added.
        sw.WriteLine("Енергия за все время = " + (DefenderObject.i.resourcePerSecond * target.timeAllWaves));

        #endregion

        sw.WriteLine(string.Empty);

        #region Инфо по кол-ву монстров и здоровья

        sw.WriteLine("          Данные по здоровью антаганистов");

        float sumHealthInLevel = 0;
        int sumCountMonstersInLevel = 0;
        // The clock for spawn times starts after the initial delay. After each wave it moves on by
        // that wave's length plus the gap between waves.
        float timeNow = target.startTimeDelay;
        // для каждой волны
        for (int j = 0; j < target.waves.Length; j++)
        {
            // данные по волне
            int countMonster = 0;
            float sumHealthInWave = 0;
            // для каждого генератора волны
            for (int i = 0; i < target.waves[j].spawns.Count; i++)
            {
                float monsterTimeSpawnInterval = 0;
                countMonster += target.waves[j].spawns[i].monstersID.Length;
                // для каждого монстра в генераторе
                for (int k = 0; k < target.waves[j].spawns[i].monstersID.Length; k++)
                {
                    int monsterID = target.waves[j].spawns[i].monstersID[k];

                    // время спавна монстра
                    monsterTimeSpawnInterval += (target.waves[j].timeWaves / target.waves[j].spawns[i].monstersID.Length);
                    // Each spawner's monsters are spread evenly over the wave, starting one
                    // interval in: 4 monsters in a 20 s wave spawn 5, 10, 15 and 20 s after the
                    // wave starts. The resource curve at that moment gives the monster's power,
                    // and the monster's base data turns that power into health.
                    float spawnTimeMonster = timeNow + monsterTimeSpawnInterval;
                         
                    // расчитываем UP монстра
                        // получаем ресурс из графика
                        
                    float toRUP = AvtomaticSpawnSystem.CalculatePowerMonster(monsterID, target.GetResourceByTime(spawnTimeMonster));

                    // получаем здоровья монстра
                    float HRUP = StaticBaseInformation.i.monsters[monsterID].CalculateHpByPower(toRUP);
                    // прибавляем здоровье монстра к волне
                    sumHealthInWave += HRUP;
                }
            }
            timeNow += target.waves[j].timeWaves;
            timeNow += target.timeBeetwenWave;
            sumCountMonstersInLevel += countMonster;
            sumHealthInLevel += sumHealthInWave;

            // формируем ответ для волны
            sw.WriteLine("Волна № " + j + " ### Активных спаунов - " + target.waves[j].spawns.Count + " ### Монстров в волне - " + countMonster + " ### Суммарное количество здоровья монстров в волне = " + sumHealthInWave);

        }

        sw.WriteLine(string.Empty);
        // Выводим окончательный результат для всей трассы
        sw.WriteLine("Суммарное здоровье всех монстров на уровне = " + sumHealthInLevel);
        sw.WriteLine("Суммарное количество монстров на уровне = " + sumCountMonstersInLevel);
        #endregion

        // The writer is closed before the next level loads, and the last level by build index
        // loads nothing further.
        sw.Close();
        // Next level
        if (Application.loadedLevel < Application.levelCount - 1)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
    string FormationString(string name,float  time)
    {
        return name + " = " + time + " секунд ";
    }
}
