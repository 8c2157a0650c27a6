/*
 * Spawns coloured file icons at random spots in a panel for the sorting minigame. Broken fills
 * _files with a random count of files, each tagged and coloured blue, green or red, and clears out
 * any leftover files first. Folder_Script removes files from this list as they are sorted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mngr_SpawnerFile : MonoBehaviour
{
    public GameObject prefab; // Ваш UI префаб
    public RectTransform spawnPanel; // Панель, внутри которой спавнить
    public List<GameObject> _files = new List<GameObject>();

    public Sprite[] _fileColor;

    /// <summary>
    /// The integer Random.Range excludes end, so start 3 and end 6 spawn 3, 4 or 5 files.
    /// </summary>
    public void Broken(int start, int end)
    {
        // Если изображений нет, сработает Rnd
        if(_files.Count == 0)
        {
            for (int i = 0, count = Random.Range(start, end); i < count; i++)
            {
                _files.Add(SpawnUIPrefabRandomly());
                // Random.Range(0, 3) yields 0, 1 or 2. The tag is what Folder_Script matches, and
                // the sprite comes from _fileColor at the same index.
                switch (Random.Range(0, 3))
                {
                    case (0):
                        // The list was empty before this loop, so _files[i] is the object just
                        // added.
                        _files[i].tag = "blueFile";
                        _files[i].GetComponent<Image>().sprite = _fileColor[0];
                        break;
                    case (1):
                        _files[i].tag = "greenFile";
                        _files[i].GetComponent<Image>().sprite = _fileColor[1];
                        break;
                    case (2):
                        _files[i].tag = "redFile";
                        _files[i].GetComponent<Image>().sprite = _fileColor[2];
                        break;
                }

            }
            return;
        }
        
        // Если второй запуск Minigame, то сработает Else
        foreach (var file in _files)
        {
            Destroy(file.gameObject);
        }
        _files.Clear();
        for (int i = 0, count = Random.Range(start, end); i < count; i++)
        {
            _files.Add(SpawnUIPrefabRandomly());
            print(_files[i]);

            switch (Random.Range(0, 3))
            {
                case (0):
                    _files[i].tag = "blueFile";
                    _files[i].GetComponent<Image>().sprite = _fileColor[0];
                    break;
                case (1):
                    _files[i].tag = "greenFile";
                    _files[i].GetComponent<Image>().sprite = _fileColor[1];
                    break;
                case (2):
                    _files[i].tag = "redFile";
                    _files[i].GetComponent<Image>().sprite = _fileColor[2];
                    break;
            }

        }
    }


    /// <summary>
    /// The offset spans plus or minus half the panel's width and height. Because anchoredPosition
    /// is measured from the instance's anchor reference, spawns stay inside the panel when that
    /// reference is the panel centre.
    /// </summary>
    private GameObject SpawnUIPrefabRandomly()
    {
        // 1. Получаем границы панели
        Rect panelRect = spawnPanel.rect;

        // 2. Случайные координаты внутри панели
        float randomX = Random.Range(-panelRect.width / 2, panelRect.width / 2);
        float randomY = Random.Range(-panelRect.height / 2, panelRect.height / 2);

        // 3. Преобразуем в локальные координаты панели
        Vector2 localPosition = new Vector2(randomX, randomY);

        // 4. Создаем UI объект (как дочерний элемент панели)
        GameObject uiObject = Instantiate(prefab, spawnPanel); // Панель становится родителем

        // 5. Устанавливаем позицию (локальные координаты относительно pivot панели)
        RectTransform uiRect = uiObject.GetComponent<RectTransform>();
        uiRect.anchoredPosition = localPosition;


        return uiObject; // Возвращаем созданный объект
    }
}
