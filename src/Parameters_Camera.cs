/*
 * Plain data object holding camera limits and speeds, plus clamping helpers. The basic* fields
 * keep the default limits, and ChangeForExactLevel rebuilds the working limits from them, so
 * repeated level changes never compound. ClampPosition bounds the height between minY and maxY and
 * the horizontal distance from the scene centre by MaxDistanceFromCenter; ClampRotation bounds
 * pitch only.
 */
using UnityEngine;

public class Parameters_Camera
{
    private float basicMinX = -15.0f;
    private float basicmaxX = 15.0f;

    private float basicminY = 3.0f;
    private float basicmaxY = 15.0f;

    private float basicminZ = -15.0f;
    private float basicmaxZ = 15.0f;

    //Дистанция от центра
    private float basicMaxDistanceFromCenter = 15.0f;

    //Лимиты передвижения камеры (вверх, вниз, в бока)
    private float minX = -15.0f;
    private float maxX = 15.0f;

    private float minY = 3.0f;
    private float maxY = 15.0f;

    private float minZ = -15.0f;
    private float maxZ = 15.0f;

    private float minRotationX = -80.0f; //Верхняя граница камеры
    private float maxRotationX = 80.0f; //Нижняя граница камеры

    private float _maxDistanceFromCenter = 15.0f;

    public float MaxDistanceFromCenter
    {
        get
        {
            return _maxDistanceFromCenter;
        }
        private set
        {
            _maxDistanceFromCenter = value;
        }
    }

    public float MinDistanceFromCenter { get; private set; } = 5f;
    public float Speed { get; private set; } = 0.5f;
    public float CameraMovementSpeedOnMouseDrag { get; private set; } = 0.05f;

    public float CameraRotationSpeed { get; private set; } = 1f;

    //Скорость возврата вращения камеры к центру
    public float CameraRotationBackSpeed { get; private set; } = 5f;

    public float UpDownSpeed { get; private set; } = 0.03f;

    public float FreeRotationSpeed { get; private set; } = 1f;

    /// <summary>
    /// The clamp radius and the camera's orbit and zoom targets are measured from its x and z.
    /// </summary>
    public Vector3 CenterOfTheScene { get; private set; } = new Vector3(0f, 0f, 0f);

    public void Init()
    {

    }

    /// <summary>
    /// With defaults, (30, 20, 0) has y clamped to 15 and its horizontal distance of 30 cut to 15,
    /// giving (15, 15, 0); positions inside the circle keep their x and z.
    /// </summary>
    public Vector3 ClampPosition(Vector3 targetPosition)
    {
        //Ограничиваем координату Y
        float clampedY = Mathf.Clamp(targetPosition.y, minY, maxY);

        //Проекция позиции камеры на местность (Как тень лол)
        Vector3 flatPosition = new Vector3(targetPosition.x, 0, targetPosition.z);
        Vector3 flatCenter = new Vector3(CenterOfTheScene.x, 0, CenterOfTheScene.z);

        //Вычисляем расстояние от проекции позиции камеры до проекции центра, чтобы откоректировать позицию камеры на максимальный лимит MaxDistanceFromCenter
        Vector3 direction = flatPosition - flatCenter;
        // Comparing squared lengths avoids a square root; a distance equal to the radius counts as
        // inside.
        if (direction.sqrMagnitude > MaxDistanceFromCenter * MaxDistanceFromCenter)
        {
            direction = direction.normalized * MaxDistanceFromCenter;
            flatPosition = flatCenter + direction;
        }

        //Соединяем проекцию со скорректированной координатой Y
        Vector3 clampedPosition = new Vector3(flatPosition.x, clampedY, flatPosition.z);

        return clampedPosition;
    }

    /// <summary>
    /// Expects x already in the -180 to 180 range, as RotateCamera supplies it; y and z pass
    /// through unchanged.
    /// </summary>
    public Vector3 ClampRotation(Vector3 currentRotation)
    {
        currentRotation.x = Mathf.Clamp(currentRotation.x, minRotationX, maxRotationX);
        return currentRotation;
    }

    public void ChangeForExactLevel(int level)
    {
        // Level 3 gives a height of 4.5 to 22.5 and a radius of 22.5, level 4 gives 6 to 30 and
        // 30, and any other level restores the basic values.
        float level3Factor = 1.5f;
        float level4Factor = 2f;

        if (level == 3)
        {
            minX = basicMinX * level3Factor;
            maxX = basicmaxX * level3Factor;

            minY = basicminY * level3Factor;
            maxY = basicmaxY * level3Factor;

            minZ = basicminZ * level3Factor;
            maxZ = basicmaxZ * level3Factor;

            MaxDistanceFromCenter = basicMaxDistanceFromCenter * level3Factor;
        }
        else if (level == 4)
        {
            minX = basicMinX * level4Factor;
            maxX = basicmaxX * level4Factor;

            minY = basicminY * level4Factor;
            maxY = basicmaxY * level4Factor;

            minZ = basicminZ * level4Factor;
            maxZ = basicmaxZ * level4Factor;

            MaxDistanceFromCenter = basicMaxDistanceFromCenter * level4Factor;
        }
        else
        {
            minX = basicMinX;
            maxX = basicmaxX;

            minY = basicminY;
            maxY = basicmaxY;

            minZ = basicminZ;
            maxZ = basicmaxZ;

            MaxDistanceFromCenter = basicMaxDistanceFromCenter;
        }
    }
}
