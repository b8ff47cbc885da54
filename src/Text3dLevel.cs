/*
 * Shows and hides a localized level caption on a 3D text mesh, toggling both the animator's isShow
 * flag and the mesh renderer.
 */
using UnityEngine;
using Assets.Sources;

public class Text3dLevel : MonoBehaviour
{
  private MeshRenderer meshRenderer;
  private Animator animator;
  private TextMesh textMesh;
  /// <summary>
  /// Looked up once when the component is created; Show reuses the stored string.
  /// </summary>
  private readonly string levelText = Localization.Text("Game", "Level");

  void Start () {
    animator = GetComponent<Animator>();
    meshRenderer = GetComponent<MeshRenderer>();
    textMesh = GetComponent<TextMesh>();
    textMesh.GetComponent<MeshRenderer>().sortingLayerID = 3;
    textMesh.GetComponent<MeshRenderer>().sortingLayerName = "UI";
  }
	
  void Update () {
    
  }

  public void Show(string level) {
    animator.SetBool("isShow", true);
    meshRenderer.enabled = true;
    textMesh.text = levelText + " " + level;
  }

  public void Hide() {
    animator.SetBool("isShow", false);
    meshRenderer.enabled = false;
  }
}
