/// <summary>
/// Holds four float edge insets in top, right, bottom, left order. The parameterless constructor
/// sets all four to 10, and IsNull returns true only when every edge is exactly zero.
/// </summary>
public class Padding {
    public float top;
    public float right;
    public float bottom;
    public float left;

    public Padding() {
        SetPadding(10f, 10f, 10f, 10f);
    }

    public Padding(float borders) {
        SetPadding(borders, borders, borders, borders);
    }

    public Padding(float _top, float _right, float _bottom, float _left) {
        SetPadding(_top, _right, _bottom, _left);
    }

    public void SetPadding(float _top, float _right, float _bottom, float _left) {
        top = _top;
        right = _right;
        bottom = _bottom;
        left = _left;
    }

    public bool IsNull() {
        return top == 0f && right == 0f && bottom == 0f && left == 0f;
    }
}
