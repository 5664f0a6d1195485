/*
 * A 2D Toolkit sprite that draws only part of its quad, set by fillValue from 0 to 1, horizontally
 * or vertically and optionally from the other side. It owns a dynamic mesh built from the current
 * sprite definition. SetPositions scales the definition's vertices and pulls two corners toward
 * the other two. FixUVs shrinks the texture coordinates the same way, so the image is cropped
 * rather than squashed. The base class calls the UpdateGeometry, UpdateVertices and UpdateColors
 * overrides for partial refreshes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
[AddComponentMenu("2D Toolkit/Sprite/tk2dFilledSprite")] 
[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
[ExecuteInEditMode]
public class tk2dFilledSprite : tk2dBaseSprite
{
	#region Private
	/// <summary>
	/// Created in Awake or lazily in Build, marked DontSave so it is not stored with the scene, and
	/// destroyed in OnDestroy.
	/// </summary>
	private Mesh mesh;
	
	private Vector3[] meshVertices;
	private Vector3[] meshNormals;
	private Vector4[] meshTangents;
	private Color32[] meshColors;
	
	#endregion
    public enum FillDirection
        {
            Horizontal,
            Vertical
    }
	public FillDirection fillDirection;
    public bool isFillInverted;
	public float fillValue = 1.0f;
	
	new void Awake()
	{
		base.Awake();
		
		mesh = new Mesh();
		mesh.MarkDynamic();
		mesh.hideFlags = HideFlags.DontSave;
		GetComponent<MeshFilter>().mesh = mesh;

		if (Collection)
		{
			// An out-of-range sprite id is reset to 0 so the first Build reads an existing
			// definition.
			if (_spriteId < 0 || _spriteId >= Collection.Count)
			{
				_spriteId = 0;
			}
			
			Build();
		}
	}
	
	protected void OnDestroy()
	{
		if (mesh) {
			Destroy(mesh);
		}
		if (meshColliderMesh) {
			Destroy(meshColliderMesh);
		}
	}
	
	public override void Build()
   	{
		// Recreates all arrays from the definition; normals and tangents stay empty when the
		// definition has none. FixUVs must follow the uv assignment because it reads mesh.uv and
		// vertexCount.
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		
		meshVertices = new Vector3[sprite.positions.Length];
		meshColors = new Color32[sprite.positions.Length];
		meshNormals = new Vector3[0];
		meshTangents = new Vector4[0];
		
		if (sprite.normals != null && sprite.normals.Length > 0) {
			meshNormals = new Vector3[sprite.normals.Length];
		}
		if (sprite.tangents != null && sprite.tangents.Length > 0) {
			meshTangents = new Vector4[sprite.tangents.Length];
		}
		
		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);

		if (mesh == null) 
		{
			mesh = new Mesh();
			mesh.MarkDynamic();
			mesh.hideFlags = HideFlags.DontSave;
			GetComponent<MeshFilter>().mesh = mesh;
		}
		
		// Clearing first lets the vertex count change without the old triangles pointing at
		// missing vertices.
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;
		mesh.uv = sprite.uvs;
		FixUVs();
		mesh.triangles = sprite.indices;

		mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
			
		UpdateMaterial();
		
		CreateCollider();
    }
	
	/// <summary>
	/// These helpers add or create a plain tk2dSprite, not a filled one.
	/// </summary>
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, int spriteId)
	{
		return AddComponent<tk2dSprite>(go, spriteCollection, spriteId);
	}
	
	public static tk2dSprite AddComponent(GameObject go, tk2dSpriteCollectionData spriteCollection, string spriteName)
	{
		return AddComponent<tk2dSprite>(go, spriteCollection, spriteName);
	}
	
	public static GameObject CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
	{
		return tk2dBaseSprite.CreateFromTexture<tk2dSprite>(texture, size, region, anchor);
    }
	
	#region Unity events
	
    /// <summary>
    /// Base-class hooks for a full rebuild, a vertex-only refresh and a colour-only refresh.
    /// </summary>
    protected override void UpdateGeometry() {
        UpdateGeometryImpl();
    }

    protected override void UpdateColors()
	{
        UpdateColorsImpl();
    }
	
	protected override void UpdateVertices() 
	{
        UpdateVerticesImpl();
    }
	
	protected void UpdateColorsImpl()
	{
		// Does nothing until Build has created the mesh and the colour array.
		if (mesh == null || meshColors == null || meshColors.Length == 0) {
			return;
		}
		
		SetColors(meshColors);
		
		mesh.colors32 = meshColors;
	}
	
	protected void UpdateVerticesImpl()
	{
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		
		if (mesh == null || meshVertices == null || meshVertices.Length == 0) {
			return;
		}
		
		if (sprite.normals.Length != meshNormals.Length) {
			meshNormals = (sprite.normals != null && sprite.normals.Length > 0)?new Vector3[sprite.normals.Length]:new Vector3[0];
		}
		if (sprite.tangents.Length != meshTangents.Length) {
			meshTangents = (sprite.tangents != null && sprite.tangents.Length > 0)?new Vector4[sprite.tangents.Length]:new Vector4[0];
		}
		SetPositions(meshVertices, meshNormals, meshTangents);
		
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.uv = sprite.uvs;
		FixUVs();
		mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
	}
	
	protected void UpdateGeometryImpl()
	{
		if (mesh == null) {
			return;
		}
		
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		
		// Arrays are reallocated only when the definition's vertex, normal or tangent count
		// differs from the current one.
		if (meshVertices == null || meshVertices.Length != sprite.positions.Length) {
			meshVertices = new Vector3[sprite.positions.Length];
			meshColors = new Color32[sprite.positions.Length];
		}
		if (meshNormals == null || (sprite.normals != null && meshNormals.Length != sprite.normals.Length)) {
			meshNormals = new Vector3[sprite.normals.Length];
		}
		else if (sprite.normals == null) {
			meshNormals = new Vector3[0];
		}

		if (meshTangents == null || (sprite.tangents != null && meshTangents.Length != sprite.tangents.Length)) {
			meshTangents = new Vector4[sprite.tangents.Length];
		}
		else if (sprite.tangents == null) {
			meshTangents =  new Vector4[0];
		}
		SetPositions(meshVertices, meshNormals, meshTangents);
		SetColors(meshColors);
		mesh.Clear();
		mesh.vertices = meshVertices;
		mesh.normals = meshNormals;
		mesh.tangents = meshTangents;
		mesh.colors32 = meshColors;
		mesh.uv = sprite.uvs;
		FixUVs();
		mesh.bounds = AdjustedMeshBounds(GetBounds(), renderLayer);
		mesh.triangles = sprite.indices;
	}
	
	protected override void UpdateMaterial()
	{
		Renderer r = GetComponent<Renderer>();
		// The material is assigned only when the renderer's shared material differs from the
		// definition's material.
		if (r.sharedMaterial != collectionInst.spriteDefinitions[spriteId].materialInst)
		{
			r.material = collectionInst.spriteDefinitions[spriteId].materialInst;
		}
	}
	
	/// <summary>
	/// Returns zero before the first build.
	/// </summary>
	protected override int GetCurrentVertexCount()
	{
		if (meshVertices == null) {
			return 0;
		}
		return meshVertices.Length;
	}
	
    #endregion

	public override void ForceBuild()
	{
		base.ForceBuild();
		// Reattaches this object's own mesh after the base rebuild.
		GetComponent<MeshFilter>().mesh = mesh;
	}
	
	// Reshapes a filled sprite.
	public override void ReshapeBounds(Vector3 dMin, Vector3 dMax) {
		// Turns a drag of the bounds' min and max corners into a new scale and position. Shrinking
		// below a tenth of a texel keeps the old scale on that axis and drops its min offset.
		const float borderSafetyFactor = 0.1f;
		tk2dSpriteDefinition sprite = CurrentSprite;
		
		Vector3 oldScale = new Vector3(Mathf.Abs(_scale.x), Mathf.Abs(_scale.y), Mathf.Abs(_scale.z));
		Vector3 oldSize = Vector3.Scale(sprite.untrimmedBoundsData[0], _scale) - 0.5f * Vector3.Scale(sprite.untrimmedBoundsData[1], oldScale);
		Vector3 overrideSize = Vector3.Scale(sprite.untrimmedBoundsData[1], oldScale);
		Vector3 size = overrideSize + dMax - dMin;
		size.x = size.x / sprite.untrimmedBoundsData[1].x;
		size.y = size.y / sprite.untrimmedBoundsData[1].y;
		
		if (sprite.untrimmedBoundsData[1].x * size.x < sprite.texelSize.x * borderSafetyFactor && size.x < oldScale.x) {
			dMin.x = 0;
			size.x = oldScale.x;
		}
		if (sprite.untrimmedBoundsData[1].y * size.y < sprite.texelSize.y * borderSafetyFactor && size.y < oldScale.y) {
			dMin.y = 0;
			size.y = oldScale.y;
		}
		
		// An old scale of zero gives a relative scale of zero instead of a division by zero.
		Vector2 relativeScale = new Vector3(Mathf.Approximately(oldScale.x, 0)?0:size.x/oldScale.x, Mathf.Approximately(oldScale.y, 0)?0:size.y/oldScale.y);
		Vector3 scaledOldSize = new Vector3(oldSize.x*relativeScale.x, oldSize.y*relativeScale.y);
		
		// Shifts the object so the min corner lands where it was dragged, allowing for the
		// rescaled offset of the old min.
		Vector3 moveBy =  (dMin+oldSize)-scaledOldSize ;
		moveBy.z = 0;
		transform.position = transform.TransformPoint(moveBy);
		
		scale = new Vector3(_scale.x * relativeScale.x, _scale.y * relativeScale.y, _scale.z);
	}
	
	protected void FixUVs()
	{
		// Only a four-vertex quad is cropped; other meshes keep the UVs already set.
		if (mesh.vertexCount != 4) {
			return;
		}
		mesh.uv = collectionInst.spriteDefinitions[spriteId].uvs;
		var newUVs = new Vector2[mesh.uv.Length];
		for (int i = 0; i < newUVs.Length; i++)
		{
			newUVs[i] = mesh.uv[i];
		}
		// Pulls the far UV of each pair toward the near one by (1 - fillValue). For example, with
		// fillValue 0.25 and u running from 0 to 1, the far u becomes 1 - 0.75 = 0.25.
		int[] indices = getIndices();
		// calculate correct u of second vertice in current row; correct u + v = new u +v, which technically is a line
		newUVs[indices[1]] -= (mesh.uv[(indices[1])] - mesh.uv[indices[0]]) * (1- fillValue);
		// calculate correct u of second vertice in next row
		newUVs[indices[3]] -= (mesh.uv[(indices[3])] - mesh.uv[indices[2]]) * (1- fillValue);
		
		mesh.uv = newUVs;
	}
        private void swap(ref int a, ref int b) {
            int t = a;
            a = b;
            b = t;
        }
	/// <summary>
	/// Returns two near/far vertex pairs: 0-1 and 2-3 for horizontal, 0-2 and 1-3 for vertical.
	/// Inverting swaps each pair, so the fill shrinks from the opposite side.
	/// </summary>
	private int[] getIndices() {
            int[] indices = new int[4];
			
			if (fillDirection == FillDirection.Horizontal) {
            indices[0] = 0;
            indices[1] = 1;
            indices[2] = 2;
            indices[3] = 3;
            }
            else if (fillDirection == FillDirection.Vertical) {
            indices[0] = 0;
            indices[1] = 2;
            indices[2] = 1;
            indices[3] = 3;			}
			
			if (isFillInverted)
			{
			swap(ref indices[0],ref indices[1]);
			swap(ref indices[2], ref indices[3]);
						
            }
			
            return indices;
        }
	protected override void SetPositions(Vector3[] positions, Vector3[] normals, Vector4[] tangents)
	{
		tk2dSpriteDefinition sprite = collectionInst.spriteDefinitions[spriteId];
		// Each definition vertex is scaled by _scale. The positions array must hold at least
		// GetNumVertices entries.
		int numVertices = GetNumVertices();
		
		// update vertices
		for (int i = 0; i < numVertices; ++i) 
		{
			positions[i].x = sprite.positions[i].x * _scale.x;
			positions[i].y = sprite.positions[i].y * _scale.y;
			positions[i].z = sprite.positions[i].z * _scale.z;
		}
		
		// Applies the same crop as FixUVs to the positions. At fillValue 0.5 the far vertices sit
		// halfway along their edges, matching the halved UVs.
		if (numVertices==4)
		{
			// determine relevant vertex indexes 
			
			int[] indices = getIndices(); // depends on fillDirection!
		// calculate correct u of second vertice in current row; correct u + v = new u +v, which technically is a line
		positions[indices[1]] -= (positions[indices[1]] - positions[indices[0]]) * (1- fillValue);
		// calculate correct u of second vertice in next row
		positions[indices[3]] -= (positions[indices[3]] - positions[indices[2]]) * (1- fillValue);
		}

		
		// update normals
		int normOfs = sprite.normals.Length;
		// Normals and tangents are copied only when the array sizes match the definition;
		// otherwise they keep their previous values.
		if (normals.Length == normOfs)
		{
			for (int i = 0; i < normOfs; ++i)
			{
				normals[i] = sprite.normals[i];
			}
		}
		
		// update tangents
		int tangentOfs = sprite.tangents.Length;
		if (tangents.Length == tangentOfs)
		{
			for (int i = 0; i < tangentOfs; ++i)
			{
				tangents[i] = sprite.tangents[i];
			}
		}
	}

	/// <summary>
	/// An editor menu action that places a 20-unit cube, named by its vertex index, at each mesh
	/// vertex under this object.
	/// </summary>
	[ContextMenu("TEMP")]
	public void ShowVertices() {

		int count = this.mesh.vertices.Length;
		for (int i = 0; i < count; i++)
		{
			Vector3 v = this.mesh.vertices[i];
			GameObject obj=GameObject.CreatePrimitive(PrimitiveType.Cube);
			obj.transform.parent = this.transform;
			obj.transform.localPosition = v ;
			obj.transform.localScale = Vector3.one * 20f;
			obj.name=i.ToString();
		}
	}
}

}
