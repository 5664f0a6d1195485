using UnityEngine;

namespace TimeManagerEngine
{
    public class ArtPanel : wqWindowCustomClip
    {
        public Sketche[] SketchesArr;

        private int CurrentSketch;

        private void OnEnable()
        {
            CurrentSketch = 0;
            SketchesArr[CurrentSketch].OpenSketch();
        }

        public void OnBackBtnClick()
        {
            // Закрываем окно с эскизами и переходим назат в меню с музыкой и артом.
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
            SketchesArr[CurrentSketch].DeactivateGO();
        }

        public void OnLeftArrowClick()
        {
           
            if (CurrentSketch > 0)
            {
                // Уже увиденную картинку закрываем
                SketchesArr[CurrentSketch].CloseSketch();

                CurrentSketch--;

                // Открываем новый эскиз соответственно номеру (индексу)
                SketchesArr[CurrentSketch].OpenSketch();
            }
        }
        
        public void OnRightArrowClick()
        {
                if (CurrentSketch < SketchesArr.Length - 1)
                {
                    // Уже увиденную картинку закрываем
                    SketchesArr[CurrentSketch].CloseSketch();

                    CurrentSketch++;
                    // Открываем новый эскиз соответственно номеру (индексу)
                    SketchesArr[CurrentSketch].OpenSketch();
                }
        }
    }
}
