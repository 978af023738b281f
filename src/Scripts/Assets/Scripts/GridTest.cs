/*
 * Lays a grid over this object's plane mesh and keeps per-cell state for rails, towns, blocked
 * cells and the train. Start sizes the cells from the mesh, builds the grid, snaps pre-placed
 * tracks onto it, finds the train and starts a town check. Each frame a mouse ray picks a cell,
 * where a randomly weighted rail prefab can be placed and linked to its neighbours. LateUpdate
 * then frees the cell the train left, blocks the one it is on and redraws markers on the free
 * cells around it. Towns entering the trigger are recorded in visitedTowns and marked visited as
 * the train passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GridTest : MonoBehaviour
{
    /// <summary>
    /// Marker objects currently shown on free cells around the train; UpdateTrain destroys and
    /// rebuilds them every LateUpdate.
    /// </summary>
    List<GameObject> availablePositions = new List<GameObject>();
    List<Vector3> VerticeList = new List<Vector3>();
    /// <summary>
    /// World-space corners of the plane mesh, filled by PlaneSizes; index 1 is the origin that all
    /// cell math measures from.
    /// </summary>
    List<Vector3> VerticeCorners = new List<Vector3>();
    GameObject train;
    /// <summary>
    /// Cell the train occupied at the previous LateUpdate, kept so that cell can be released when
    /// the train moves on.
    /// </summary>
    Vector2 lastTrainCell;

    public GameObject MousePlane;
    public GameObject AvailablePlane;
    public Image nextRailImage;
    float width;
    float height;

    public int CellsInWidth;
    public int CellsInHeight;
    float cellWidth;
    float cellHeight;

    public GameObject[] railObject;
    public int[] railProbability;
    public int[] railImages;

    Rail[] rails;
    /// <summary>
    /// Indexed [column, row] and sized CellsInWidth by CellsInHeight; every index used must stay
    /// inside those bounds.
    /// </summary>
    Cell[,] grid;

    GameObject nextRail;
    Material _pointPlaneMaterial;

    /// <summary>
    /// One entry per town registered in OnTriggerEnter, keyed by its cell; the bool turns true once
    /// the town is visited.
    /// </summary>
    List<KeyValuePair<Vector2, bool>> visitedTowns = new List<KeyValuePair<Vector2, bool>>();
    /// <summary>
    /// Footprint in x and z that an object has at its current scale; ScaleToCellSize maps that
    /// footprint onto one cell.
    /// </summary>
    public Vector2 objSize;

    // Start is called before the first frame update
    void Start()
    {
        // Order matters: cell sizes must exist before scaling and grid building, and the grid must
        // exist before rails and the train are written into it.
        PlaneSizes();
        // The shared material is recoloured in Update, so every renderer using it changes colour
        // too.
        _pointPlaneMaterial = MousePlane.GetComponent<Renderer>().sharedMaterial;

        ScaleToCellSize(MousePlane);
        SetCells();
        SetRails();
        SetTrain();
        StartCoroutine("CheckForTowns", 0.5f);
    }

    /// <summary>
    /// Runs for the life of the component: every delay seconds it marks towns around the train's
    /// cell as visited and logs every registered town.
    /// </summary>
    IEnumerator CheckForTowns(float delay)
    {
        while(true)
        {
            yield return new WaitForSeconds(delay);
            Vector2 trainCell = GetTrainCell(); 
            VisitTown((int)trainCell.x, (int)trainCell.y);
            for(int i = 0; i < visitedTowns.Count; ++i)
            {
                Debug.Log("Town nº: " + i + " with position: " + visitedTowns[i].Key);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        Vector3 mouse = Input.mousePosition;
        Ray ray = Camera.main.ScreenPointToRay(mouse);
        RaycastHit rayHit;
        // Only colliders on the Map layer count as grid hits.
        int layerMask = 1 << LayerMask.NameToLayer("Map");
        if(Physics.Raycast(ray, out rayHit, Mathf.Infinity, layerMask))
        {
            Vector3 posInGrid = GetPositionInPlane(rayHit.point);

            posInGrid.y = transform.position.y + 0.01f;
            MousePlane.transform.position = posInGrid;

            int x = (int)GetCellOfPosition(posInGrid).x;
            int y = (int)GetCellOfPosition(posInGrid).y;

            // The marker turns green over a free cell and red otherwise; a click places a rail
            // only on a free cell.
            if(grid[x, y].Constructable)
            {
                _pointPlaneMaterial.SetColor("_Color", Color.green);
                if(Input.GetMouseButtonDown(0))
                {
                    // Places the preselected rail at the cell centre and links it both ways with
                    // adjacent rails. It then draws the next rail and blocks the cell.
                    GameObject instance = Instantiate(nextRail, posInGrid, Quaternion.identity);
                    ScaleToCellSize(instance);
                    grid[x, y].Rail = instance;
                    instance.GetComponent<Track>().nextTracksList = GetCollindantRails(x, y, instance);
                    nextRail = RandomObject();
                    grid[x, y].Constructable = false;
                }
            }
            else _pointPlaneMaterial.SetColor("_Color", Color.red);
        }
    }

    void LateUpdate()
    {
        // Releases the cell the train left, making it buildable again only if it holds no rail and
        // no town. This runs before the current cell is blocked, so a train still in the same cell
        // leaves that cell blocked.
        grid[(int)lastTrainCell.x, (int)lastTrainCell.y].Constructable = grid[(int)lastTrainCell.x, (int)lastTrainCell.y].Rail == null && !grid[(int)lastTrainCell.x, (int)lastTrainCell.y].Town;
        grid[(int)GetTrainCell().x, (int)GetTrainCell().y].Constructable = false;
        lastTrainCell = GetTrainCell();
        // UpdateTrain reads lastTrainCell, so it must run after the line above.
        UpdateTrain();
        TrainNextToTown();
    }

    /// <summary>
    /// Objects touching this grid's trigger are snapped to the centre of their cell and scaled to
    /// it, keeping their own height.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Obstacles block the cell and clear any town flag on it.
        if(other.tag == "PrevConstruction")
        {
            GameObject obj = other.gameObject;
            Vector3 objCenter = obj.transform.position;
            Vector3 posInGrid = GetPositionInPlane(objCenter);
            posInGrid.y = objCenter.y;
            Vector2 cellPos = GetCellOfPosition(objCenter);
            ScaleToCellSize(obj);
            grid[(int)cellPos.x, (int)cellPos.y].Constructable = false;
            grid[(int)cellPos.x, (int)cellPos.y].Town = false;
            grid[(int)cellPos.x, (int)cellPos.y].VisitedTown = false;
            obj.transform.position = posInGrid;
        }
        
        if(other.tag == "Town")
        {
            GameObject obj = other.gameObject;
            Vector3 objCenter = obj.transform.position;
            Vector3 posInGrid = GetPositionInPlane(objCenter);
            posInGrid.y = objCenter.y;
            Vector2 cellPos = GetCellOfPosition(objCenter);
            ScaleToCellSize(obj);
            // Each trigger entry adds a new unvisited entry, so a town entering twice is listed
            // twice under the same cell.
            visitedTowns.Add(new KeyValuePair<Vector2, bool>(cellPos, false));
            grid[(int)cellPos.x, (int)cellPos.y].Constructable = false;
            grid[(int)cellPos.x, (int)cellPos.y].Town = true;
            grid[(int)cellPos.x, (int)cellPos.y].VisitedTown = false;
            obj.transform.position = posInGrid;

        }

        
    }

    /// <summary>
    /// Multiplies the current scale, so each object must be passed only once. Example: objSize.x
    /// 10, cellWidth 0.5 and scale.x 1 give scale.x 0.05, making a 10-unit footprint 0.5 wide. The
    /// y scale is left unchanged.
    /// </summary>
    void ScaleToCellSize(GameObject toScale)
    {
        Vector3 scale =  toScale.transform.localScale;
        scale.x = (cellWidth * scale.x )/ objSize.x;
        scale.z = (cellHeight * scale.z) / objSize.y ;
        toScale.transform.localScale = scale;    
    }

    /// <summary>
    /// Snaps a world position to the centre of its cell, at the plane's own height. Take a 10 by 10
    /// grid of 1-unit cells. A point 0.5 past VerticeCorners[1].x gives localX 9.5, truncated to 9
    /// and flipped to 1, so posX is the corner plus 0.5. A point 3.5 below VerticeCorners[1].z
    /// gives localZ -3, so posZ is 3.5 below the corner.
    /// </summary>
    Vector3 GetPositionInPlane(Vector3 pos)
    {
        float localX = width - (pos.x - VerticeCorners[1].x);
        localX = (int)(localX / cellWidth);
        localX = CellsInWidth - localX;
        float posX = VerticeCorners[1].x + (localX) * cellWidth;
        posX -= cellWidth / 2;

        float localZ = height - (pos.z - VerticeCorners[1].z);
        localZ = (int)(localZ / cellHeight);
        localZ = CellsInHeight - localZ;
        float posZ = VerticeCorners[1].z + (localZ) * cellHeight;
        posZ -= cellHeight / 2;

        float posY = transform.position.y;

        return new Vector3(posX, posY, posZ);
    }

    /// <summary>
    /// Uses the same truncation as GetPositionInPlane but returns indices: column localX - 1 and
    /// row -localZ, so rows grow as z decreases from VerticeCorners[1]. With 10 by 10 cells of 1
    /// unit, a point 9.5 past the corner in x is column 9, and a point 3.5 below it in z is row 3.
    /// </summary>
    Vector2 GetCellOfPosition(Vector3 pos)
    {
        float localX = width - (pos.x - VerticeCorners[1].x);
        localX = (int)(localX / cellWidth);
        localX = CellsInWidth - localX;

        float localZ = height - (pos.z - VerticeCorners[1].z);
        localZ = (int)(localZ / cellHeight);
        localZ = CellsInHeight - localZ;

        return new Vector2(localX-1, - localZ);
    }

    /// <summary>
    /// Weighted pick over rails. It draws an integer from 1 up to, but excluding, the weight total,
    /// then subtracts weights in order until the remainder is below an entry's weight. With weights
    /// 50, 30 and 20, a draw of 70 passes the first (remainder 20) and lands in the second, while
    /// draws 1 to 49 pick the first. Returns null if no entry is chosen.
    /// </summary>
    public GameObject RandomObject()
    {
        int totalPercentage = 0;

        for (int i = 0; i < rails.Length; ++i)
        {
            totalPercentage += rails[i].probability;
        }

        int randomNum = Random.Range(1, totalPercentage);
        for(int i = 0; i < rails.Length; ++i)
        {
            if(randomNum < rails[i].probability)
            {
                return rails[i].rail;
            }

            randomNum -= rails[i].probability;
        }

        
        return null;
    }

    /// <summary>
    /// Allocates the grid and marks every cell buildable with no train; the x of Position is the
    /// centre of column i, measured from VerticeCorners[1].
    /// </summary>
    void SetCells ()
    {
        grid = new Cell[CellsInWidth, CellsInHeight];

        for (int i = 0; i < CellsInWidth; ++i)
        {
            for(int j = 0; j < CellsInHeight; ++j)
            {
                grid[i,j].Train = false;
                grid[i,j].Constructable = true;
                grid[i,j].Position = new Vector3 ( 
                VerticeCorners[1].x + (i * cellWidth) + cellWidth/2,
                transform.position.y, 
                -( VerticeCorners[1].x + (j * cellHeight) + cellHeight/2)); 
            }
        }
    }
    /// <summary>
    /// Pairs each rail prefab with the weight at the same index, so railProbability needs at least
    /// as many entries as railObject. It then picks the first rail to place. Every Track-tagged
    /// object already in the scene is snapped onto its cell, which is blocked and records that
    /// object as its rail.
    /// </summary>
    void SetRails()
    {
        rails = new Rail[railObject.Length];

        for (int i = 0; i < rails.Length; ++i)
        {
            rails[i].rail = railObject[i];
            rails[i].probability = railProbability[i];
        }

        nextRail = RandomObject();

        GameObject[] objects = GameObject.FindGameObjectsWithTag("Track");
        for(int i = 0; i < objects.Length; i++)
        {
            print("hola");
            GameObject obj = objects[i];
            Vector3 objCenter = obj.transform.position;
            Vector3 posInGrid = GetPositionInPlane(objCenter);
            posInGrid.y = transform.position.y;
            Vector2 cellPos = GetCellOfPosition(objCenter);
            ScaleToCellSize(obj);
            grid[(int)cellPos.x, (int)cellPos.y].Constructable = false;
            grid[(int)cellPos.x, (int)cellPos.y].Town = false;
            grid[(int)cellPos.x, (int)cellPos.y].VisitedTown = false;
            grid[(int)cellPos.x, (int)cellPos.y].Rail = objects[i];
            obj.transform.position = posInGrid;
        }
    }

    /// <summary>
    /// Needs a mesh of at least 121 vertices. Cell size is the side length over the cell count: a
    /// 10-unit side with 20 cells gives 0.5, and both counts must be above zero.
    /// </summary>
    void PlaneSizes()
    {
        // Get the vertices from the mesh
        VerticeList = new List<Vector3>(GetComponent<MeshFilter>().sharedMesh.vertices);
        // Get the world coordinates for the 4 corners of the image. Remember for an original Unity plane image it is a 11x11 grid (from 0-120 in the array) and that computers starts counting at 0 so it is 0,  10,  110, and 120.
        VerticeCorners.Add(transform.TransformPoint(VerticeList[0]));
        VerticeCorners.Add(transform.TransformPoint(VerticeList[10]));
        VerticeCorners.Add(transform.TransformPoint(VerticeList[110]));
        VerticeCorners.Add(transform.TransformPoint(VerticeList[120]));

        width = Vector3.Distance(VerticeCorners[0], VerticeCorners[1]);
        height = Vector3.Distance(VerticeCorners[3], VerticeCorners[1]);

        cellWidth = width / CellsInWidth;
        cellHeight = height / CellsInHeight;
        
    }

    /// <summary>
    /// Requires a Train-tagged object in the scene and blocks the cell it starts on.
    /// </summary>
    void SetTrain()
    {
        train = GameObject.FindGameObjectWithTag("Train");
        lastTrainCell = GetCellOfPosition(train.transform.position);
        grid[(int)lastTrainCell.x, (int)lastTrainCell.y].Constructable = false;
    }

    Vector2 GetTrainCell()
    {
        Vector3 trainPos = train.transform.position;
        return GetCellOfPosition(trainPos);
    }

    /// <summary>
    /// Removes the previous markers from the end backwards, so RemoveAt never shifts an entry not
    /// yet reached. It then places a marker on each buildable cell among the eight around
    /// lastTrainCell, skipping positions outside the grid. Positions go through GetPositionInPlane,
    /// so markers sit on cell centres just above the surface.
    /// </summary>
    void UpdateTrain()
    {
        for (int i = availablePositions.Count; i > 0; --i)
        {
            Destroy(availablePositions[i-1].gameObject);
            availablePositions.RemoveAt(i-1);
        }

        if (lastTrainCell.x < CellsInWidth - 1 && grid[(int)lastTrainCell.x + 1, (int)lastTrainCell.y].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x + 1, (int)lastTrainCell.y].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.x > 0 && grid[(int)lastTrainCell.x - 1, (int)lastTrainCell.y].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x - 1, (int)lastTrainCell.y].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.y < CellsInHeight - 1 && grid[(int)lastTrainCell.x, (int)lastTrainCell.y + 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x, (int)lastTrainCell.y + 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.y > 0 && grid[(int)lastTrainCell.x, (int)lastTrainCell.y - 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x, (int)lastTrainCell.y - 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if(lastTrainCell.x < CellsInWidth - 1 && lastTrainCell.y < CellsInHeight - 1 && grid[(int)lastTrainCell.x + 1,
        (int)lastTrainCell.y + 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x + 1, 
            (int)lastTrainCell.y + 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.x < CellsInWidth - 1 && lastTrainCell.y > 0 && grid[(int)lastTrainCell.x + 1, 
        (int)lastTrainCell.y - 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x + 1, 
            (int)lastTrainCell.y - 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.x > 0 && lastTrainCell.y < CellsInHeight - 1 && grid[(int)lastTrainCell.x - 1, 
        (int)lastTrainCell.y + 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x - 1, 
            (int)lastTrainCell.y + 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
        if (lastTrainCell.x > 0 && lastTrainCell.y > 0 && grid[(int)lastTrainCell.x - 1, (int)lastTrainCell.y - 1].Constructable)
        {
            Vector3 posToInstantiate = GetPositionInPlane(grid[(int)lastTrainCell.x - 1, 
            (int)lastTrainCell.y - 1].Position);
            posToInstantiate.y = transform.position.y + 0.001f;
            GameObject instance = Instantiate(AvailablePlane, posToInstantiate, Quaternion.identity);
            ScaleToCellSize(instance);
            availablePositions.Add(instance);
        }
    }

    /// <summary>
    /// Returns four entries in fixed order, for the neighbours at y-1, y+1, x-1 and x+1, with null
    /// where there is no rail or the grid ends. Each existing neighbour also gets the new track in
    /// its slot facing back, so on both sides slot 0 points to y-1, 1 to y+1, 2 to x-1 and 3 to
    /// x+1. Neighbour lists must already hold four entries, since they are assigned by index.
    /// </summary>
    public List<Track> GetCollindantRails(int x, int y, GameObject instance)
    {
        List<Track> retList = new List<Track>();
        if(y - 1 >= 0 && grid[x,y-1].Rail != null) 
        {
            retList.Add(grid[x, y-1].Rail.GetComponent<Track>());
            grid[x, y-1].Rail.GetComponent<Track>().nextTracksList[1] = instance.GetComponent<Track>();
        }
        else
        {
            retList.Add(null);
        }

        if(y + 1 < CellsInHeight && grid[x,y+1].Rail != null)
        {
            retList.Add(grid[x,y+1].Rail.GetComponent<Track>());
            grid[x, y+1].Rail.GetComponent<Track>().nextTracksList[0] = instance.GetComponent<Track>();
        }
        else    
        {
            retList.Add(null);
        }

        if(x - 1 >= 0 && grid[x-1,y].Rail != null)
        {
            retList.Add(grid[x-1,y].Rail.GetComponent<Track>());
            grid[x-1, y].Rail.GetComponent<Track>().nextTracksList[3] = instance.GetComponent<Track>();
        }
        else
        {
            retList.Add(null);
        }

        if(x + 1 < CellsInWidth && grid[x+1,y].Rail != null)
        {
            retList.Add(grid[x+1,y].Rail.GetComponent<Track>());
            grid[x+1, y].Rail.GetComponent<Track>().nextTracksList[2] = instance.GetComponent<Track>();
        }
        else
        {
            retList.Add(null);
        } 

        return retList;
    }

    /// <summary>
    /// Checks the four side neighbours of the train's cell in the order x-1, x+1, y-1, y+1. It
    /// calls VisitTown on the first town cell not flagged as visited, then stops. Only neighbour
    /// indices from 1 up to count minus 2 are checked.
    /// </summary>
    public void TrainNextToTown()
    {
        int x = (int)GetTrainCell().x;
        int y = (int)GetTrainCell().y;

        if(x - 1 > 0 && grid[x - 1, y].Town && !grid[x - 1, y].VisitedTown) { VisitTown(x - 1, y); return; }
        if(x + 1 < CellsInWidth - 1 && grid[x + 1, y].Town && !grid[x + 1, y].VisitedTown) { VisitTown(x + 1, y); return; }
        if(y - 1 > 0 && grid[x, y - 1].Town && !grid[x, y - 1].VisitedTown) { VisitTown(x, y - 1); return; }
        if(y + 1 < CellsInHeight - 1 && grid[x, y + 1].Town && !grid[x, y + 1].VisitedTown) { VisitTown(x, y + 1); }
    }

    /// <summary>
    /// Checks the eight cells around (x, y), not the cell itself, and passes each town cell to
    /// CheckTown; the bounds checks keep every index inside the grid.
    /// </summary>
    public void VisitTown(int x, int y)
    {
        if(y - 1 >= 0 && grid[x, y - 1].Town )                                                    { CheckTown(new Vector2(x, y-1));}
        if(x - 1 >= 0 && y - 1 >= 0 && grid[x - 1, y - 1].Town)                                 { CheckTown(new Vector2(x - 1, y - 1));}
        if(x + 1 < CellsInWidth && y - 1 >= 0 && grid[x + 1, y - 1].Town)                                 { CheckTown(new Vector2(x + 1, y - 1));}
        if(y + 1 < CellsInHeight && grid[x,y + 1].Town)                                                    { CheckTown(new Vector2(x, y + 1));}
        if(x - 1 >= 0 && y + 1 < CellsInHeight && grid[x - 1, y + 1].Town)                                 { CheckTown(new Vector2(x - 1, y + 1));}
        if(x + 1 < CellsInWidth && y + 1 < CellsInHeight && grid[x + 1, y + 1].Town)                                 { CheckTown(new Vector2(x + 1, y + 1));}
        if(x - 1 >= 0 && grid[x - 1, y].Town)                                           { CheckTown(new Vector2(x - 1, y));}
        if(x + 1 < CellsInWidth && grid[x + 1, y].Town)                             { CheckTown(new Vector2(x + 1, y));}
    }

    void CheckTown(Vector2 _pos)
    {
        // A registered town is logged the first time only; a town cell missing from visitedTowns
        // is never marked, so it is logged on every check.
        if(!isTownVisited(_pos)) { SetTownToVisited(_pos); Debug.Log("Town visited:");}
    }

    /// <summary>
    /// Linear search by cell key; returns true if any entry for that cell is marked.
    /// </summary>
    bool isTownVisited(Vector2 _townPos)
    {
        for(int i = 0; i < visitedTowns.Count; ++i)
        {
            if(visitedTowns[i].Key == _townPos)
                if(visitedTowns[i].Value == true)
                    return true;
        }
        return false;
    }

    /// <summary>
    /// KeyValuePair is immutable, so the first entry for the cell is replaced with a marked copy;
    /// later duplicates stay unmarked.
    /// </summary>
    void SetTownToVisited(Vector2 _townPos)
    {
        for(int i = 0; i < visitedTowns.Count; ++i)
        {
            if(visitedTowns[i].Key == _townPos)
            {
                visitedTowns[i] = new KeyValuePair<Vector2, bool>(visitedTowns[i].Key, true);
                return;
            }
        }
    }
}
