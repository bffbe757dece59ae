/*
 * Controls one basketball ring. On Start it links its hinge to the parent's Rigidbody, registers
 * with GameCtrl, and makes the current balls collide with the net cloth. Materials and arrows show
 * state: Index 1 is highlighted as the first sequence target, gold material marks gold mode, and
 * ChangeArrows moves the highlight to the ring matching GameCtrl.BallIndex+1.
 */
using UnityEngine;

public class RingCtrl : MonoBehaviour {
    public int Index;
    [HideInInspector]
    public float LastPassTime;
    public GameObject Arrows;
    ClothSphereColliderPair[] colPair;
    MeshRenderer meshRenderer;
    SkinnedMeshRenderer netMeshRenderer;
    // Use this for initialization
    void Start() {
        meshRenderer = GetComponent<MeshRenderer>();
        // Requires the net SkinnedMeshRenderer on child 0 and a Rigidbody on the parent.
        netMeshRenderer = transform.GetChild(0).GetComponent<SkinnedMeshRenderer>();
        GetComponent<HingeJoint>().connectedBody = transform.parent.GetComponent<Rigidbody>();
        if (!Arrows)
        {
            Arrows = transform.Find("Arrows").gameObject;
        }
        Info();
    }
    public void Info()
    {
        // Each call adds the ring again, so two calls list it twice in lankuangs.
        GameCtrl.Instance.lankuangs.Add(this.gameObject);
        if (Index == 1)
        {
            meshRenderer.material = ResManager.Instance.LoadQiuKuangMaterial(2);
            Arrows.SetActive(true);
        }
        else
        {
            meshRenderer.material = ResManager.Instance.LoadQiuKuangMaterial(1);
            Arrows.SetActive(false);
        }

        LastPassTime = 0;
        // ClothSphereColliderPair is a struct, so colPair[i].first writes into the array element.
        // Only first is set, so each ball acts as a single sphere.
        colPair = new ClothSphereColliderPair[GameCtrl.Instance.balls.Count];
        for (int i = 0; i < GameCtrl.Instance.balls.Count; i++)
        {
            colPair[i].first = GameCtrl.Instance.balls[i].GetComponent<SphereCollider>();
            GetComponentInChildren<Cloth>().sphereColliders = colPair;
        }
    }
    public void ChangeManterial(bool isJinshu)
    {

        if (isJinshu)
        {
            meshRenderer.material = ResManager.Instance.LoadGoldMaterial();
            netMeshRenderer.material = ResManager.Instance.LoadGoldMaterial();
        }
        else
        {
            meshRenderer.material = ResManager.Instance.LoadQiuKuangMaterial(1);
            netMeshRenderer.material = ResManager.Instance.LoadQiuKuangMaterial(3);
        }
    }
    public void ChangeArrows()
    {
        // Checks every ring tagged ring, this one included. For example, BallIndex 2 highlights
        // Index 3 and resets all others to material 1.
        GameObject[] rs = GameObject.FindGameObjectsWithTag("ring");
        for (int i = 0; i < rs.Length; i++)
        {

            if (rs[i].GetComponent<RingCtrl>().Index == GameCtrl.Instance.BallIndex+1)
            {
                rs[i].GetComponent<MeshRenderer>().material = ResManager.Instance.LoadQiuKuangMaterial(2);
                rs[i].GetComponent<RingCtrl>().Arrows.SetActive(true);

            }
            else
            {
                rs[i].GetComponent<MeshRenderer>().material = ResManager.Instance.LoadQiuKuangMaterial(1);
                rs[i].GetComponent<RingCtrl>().Arrows.SetActive(false);
            }
        }
    }
}
