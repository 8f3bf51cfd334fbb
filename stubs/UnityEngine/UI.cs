// Stand-in for Unity's UI (UnityEngine.UI): the Slider and InputField that the scripts write to.
// Each prints what it would show.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        [SerializeField] float m_Value;

        public float value
        {
            get => m_Value;
            set
            {
                m_Value = value;
                Engine.Print($"{name} = {value}");
            }
        }
    }

    public class InputField : Component
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get => m_Text;
            set
            {
                m_Text = value;
                Engine.Print($"{name} text = {value}");
            }
        }
    }
}
