/*
 * Builds a minesweeper-style grid. CreateBoard instantiates rows × cols cell prefabs around this
 * object, places maxBombs bombs at random, calls CheckBombs on every cell and then fits the camera
 * pan limits to the board. ExplodeAllBombs starts the explosion coroutine on each bomb cell.
 */
using UnityEngine;
namespace MiniGamesMine
{
   public class BoardManager : MonoBehaviour
   {
    public int rows;
    public int cols;
    public int maxBombs;

    private GameObject[,] cells;

    public GameObject cellPrefab;
   

    public void CreateBoard ()
    {         
        cells = new GameObject[rows,cols];

        // Integer halves centre the grid: cols 9 and rows 9 give start (-4,-4), so columns span x
        // -4 to 4.
        Vector3 startPos=new Vector3(-cols/2,-rows/2,0);
       
       for(int i = 0; i < rows; i++)
       {
            for(int j = 0; j < cols; j++)
            {
                cells[i,j] = Instantiate(cellPrefab, startPos+transform.position+(Vector3.right*j)+(Vector3.up*i), transform.rotation);
                cells[i,j].transform.parent = this.transform;
            }
       }

        // Random picks can repeat, so a cell that already has a bomb is skipped without counting.
        // The attempt cap stops the loop even when maxBombs is larger than the number of cells.
        for(int i = maxBombs, attempts = 1000000; i>0 && attempts>0; attempts--)
        {
            GameObject cell = cells[Random.Range(0,rows),Random.Range(0,cols)];
            if(!cell.GetComponent<CellBehavior>().hasBomb)
            {
                cell.GetComponent<CellBehavior>().hasBomb=true;
                i--;    
            }
            
        }

      

        // CheckBombs runs in its own pass, after every bomb has been placed.
        for(int i =  0; i < rows; i++)
        {
            for(int j = 0; j < cols; j++)
            {
                cells[i,j].GetComponent<CellBehavior>().CheckBombs();
            }
        }

        var pinchZoom = Camera.main.GetComponent<RBCameraPinchZoom>();
        pinchZoom.minLimit = new Vector3(-cols/2f + 5, -rows/2 + 5, -100);
        pinchZoom.maxLimit = -pinchZoom.minLimit;
        pinchZoom.Refresh();
   
    }


    public void ExplodeAllBombs()
    {
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                if(cells[i, j].GetComponent<CellBehavior>().hasBomb)
                {
                    cells[i, j].GetComponent<CellBehavior>().StartCoroutine("CreateExplossion");                    
                }
            }
        }

    }
    
   }
}
