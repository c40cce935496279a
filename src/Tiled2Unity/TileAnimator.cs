using UnityEngine;

namespace Tiled2Unity
{
    // These are custom properties that you may set within the Tiled tile editor
    // TileAnimator scripts may be added to any tile that has "StartTime", "Duration" and "TotalAnimationTime" custom
    // properties defined.
    public class TileAnimator : MonoBehaviour
    {
        /// <summary>
        /// TotalAnimationTime must be positive, because with zero or less the wrap loop below never
        /// ends.
        /// </summary>
        public float StartTime = -1;
        public float Duration = -1;
        public float TotalAnimationTime = -1;

        private float timer = 0;

        // Use this for initialization
        void Start()
        {
            this.timer = 0.0f;
        }

        // Update is called once per frame
        void Update()
        {
            // Increment timer
            this.timer += Time.deltaTime;
            // Wraps the timer into (0, Total]. For example, Total 1.0 and timer 2.3 gives 0.3.
            while (this.timer > this.TotalAnimationTime)
            {
                this.timer -= this.TotalAnimationTime;
            }

            // Enable or disable visiblity
            MeshRenderer renderer = this.gameObject.GetComponent<MeshRenderer>();
            bool enabled = renderer.enabled;
            // Visible on [StartTime, StartTime + Duration). For example, start 0.2 and duration
            // 0.3 shows it from 0.2 up to 0.5.
            if (this.timer >= this.StartTime && this.timer < (this.StartTime + this.Duration))
            {
                // Switch visibility on
                if (!enabled)
                {
                    renderer.enabled = true;
                }
            }
            else
            {
                // Switch visibility off
                if (enabled)
                {
                    renderer.enabled = false;
                }
            }
        }
    }
}
