using System;
using UnityEngine;

public class NewYearMode : MonoBehaviour
{
    public GameObject objectToShow; // Объект, который будет отображаться

    void Start()
    {
        DateTime currentDate = DateTime.Now; // Текущая дата и время
        int currentMonth = currentDate.Month; // Текущий месяц
        int currentDay = currentDate.Day; // Текущий день

        // Проверка, если текущая дата 31 декабря или 1 января
        bool isNewYear = currentMonth == 12 && currentDay == 31 ||
            currentMonth == 1 && currentDay == 1;

        // Включение или отключение отображения объекта в зависимости от текущей даты
        objectToShow.SetActive(isNewYear);
    }
}
