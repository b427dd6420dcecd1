using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Scrolls a row of cells over the indexes of its data source, by arrows or by dragging, and
/// reports the index at the centre.
/// </summary>
/// <remarks>
/// Its data source and delegate are found on it or its parents. Each cell shows the index at its
/// slot, the middle cell the centre one.
/// </remarks>
public class GCarouselView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    #region Exposed Variables
    [SerializeField] PlayerSkinCell[] m_Cells;
    /// <summary>
    /// Pixels of drag that move one index.
    /// </summary>
    [SerializeField] float m_CellWidth = 300f;
    [SerializeField] float m_ScrollDuration = 0.3f;
    #endregion

    #region Variables
    IGCarauselDataSource m_DataSource;
    IGCarauselDelegate m_Delegate;
    /// <summary>
    /// The scroll position in indexes; its rounding is the centre index.
    /// </summary>
    float m_Offset;
    float m_Target;
    float m_Speed;
    int m_CenterIndex = -1;
    int[] m_CellIndexes;
    #endregion

    #region Properties
    public bool dragging { get; private set; }
    #endregion

    #region Constructors
    protected void Awake()
    {
        m_DataSource = GetComponentInParent<IGCarauselDataSource>();
        m_Delegate = GetComponentInParent<IGCarauselDelegate>();
        m_CellIndexes = new int[m_Cells.Length];
    }

    protected void Update()
    {
        if (!dragging && m_Offset != m_Target)
        {
            m_Offset = Mathf.MoveTowards(m_Offset, m_Target, m_Speed * Time.deltaTime);
            Refresh();
        }
    }

    /// <summary>
    /// The cells are cleared once the carousel is hidden.
    /// </summary>
    protected void OnDisable()
    {
        for (int i = 0; i < m_Cells.Length; i++)
        {
            m_DataSource.ClearCell(this, m_Cells[i]);
            m_CellIndexes[i] = -1;
        }
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Fills the cells and reports the centre index again.
    /// </summary>
    public void Init()
    {
        m_CenterIndex = -1;
        Refresh();
    }

    /// <summary>
    /// Scrolls to an index, clamped to the cells, over duration seconds (0 jumps).
    /// </summary>
    public void ScrollTo(int index, float duration)
    {
        m_Target = Mathf.Clamp(index, 0, m_DataSource.NumberOfCell(this) - 1);
        m_Speed = duration > 0 ? Mathf.Abs(m_Target - m_Offset) / duration : 0;
        if (duration <= 0)
        {
            m_Offset = m_Target;
        }
        Refresh();
    }

    public void ScrollOffset(int offset)
    {
        ScrollTo(Mathf.RoundToInt(m_Target) + offset, m_ScrollDuration);
    }

    /// <summary>
    /// The cell that shows the index, or null when none does.
    /// </summary>
    public PlayerSkinCell GetPlayerByID(int index)
    {
        int slot = System.Array.IndexOf(m_CellIndexes, index);
        return slot < 0 ? null : m_Cells[slot];
    }
    #endregion

    #region Events
    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        m_Offset = Mathf.Clamp(m_Offset - eventData.delta.x / m_CellWidth, 0, m_DataSource.NumberOfCell(this) - 1);
        Refresh();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
        ScrollTo(Mathf.RoundToInt(m_Offset), m_ScrollDuration);
    }
    #endregion

    #region Methods
    void Refresh()
    {
        int count = m_DataSource.NumberOfCell(this);
        int center = Mathf.RoundToInt(m_Offset);
        for (int i = 0; i < m_Cells.Length; i++)
        {
            var cell = m_Cells[i];
            int index = center - m_Cells.Length / 2 + i;
            if (index < 0 || index >= count)
            {
                m_DataSource.ClearCell(this, cell);
                m_CellIndexes[i] = -1;
                continue;
            }
            m_CellIndexes[i] = index;
            m_DataSource.UpdateCellContent(this, cell, index);
            m_DataSource.UpdateCellPosition(this, cell, 0.5f + (index - m_Offset) / m_Cells.Length);
        }

        if (center != m_CenterIndex)
        {
            m_CenterIndex = center;
            m_Delegate.OnCenterIndexChange(this, center);
        }
    }
    #endregion
}
