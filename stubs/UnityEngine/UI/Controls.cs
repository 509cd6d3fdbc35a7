// Stand-in for Unity's UI controls: buttons, dropdowns, fields and layout, holding their state.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;
    }

    [Serializable]
    public struct Navigation
    {
        public enum Mode
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            Automatic = 3,
            Explicit = 4,
        }

        public Mode mode;
        public Selectable selectOnUp;
        public Selectable selectOnDown;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
    }

    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        public bool interactable = true;
        public Navigation navigation;
        public ColorBlock colors;

        public virtual void Select()
        {
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        public virtual void OnSelect(BaseEventData _eventData)
        {
        }

        public virtual void OnDeselect(BaseEventData _eventData)
        {
        }
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData _eventData)
        {
            if (_eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }

        public virtual void OnSubmit(BaseEventData _eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField]
        bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData()
            {
            }

            public OptionData(string _text)
            {
                text = _text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        public Text captionText;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        [SerializeField]
        int m_Value;

        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int _value)
        {
            Set(_value, false);
        }

        void Set(int _value, bool _notify)
        {
            _value = Mathf.Clamp(_value, 0, Math.Max(0, options.Count - 1));
            if (_value == m_Value)
            {
                return;
            }
            m_Value = _value;
            RefreshShownValue();
            if (_notify)
            {
                onValueChanged.Invoke(_value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = m_Value < options.Count ? options[m_Value].text : string.Empty;
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        public void AddOptions(List<OptionData> _options)
        {
            options.AddRange(_options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> _options)
        {
            foreach (string s in _options)
            {
                options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public string text = string.Empty;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        /// <summary>
        /// Never set here, so it is always false, unlike Unity, which reports true while the field
        /// is being edited.
        /// </summary>
        public bool isFocused { get; private set; }

    }

    public class Scrollbar : Selectable
    {
        public float value;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public int constraintCount = 2;
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class HorizontalLayoutGroup : LayoutGroup
    {
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing; no layout is computed, so children keep the positions set on them.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform _layoutRoot)
        {
        }

    }
}
