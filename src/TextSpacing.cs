/*
 * Spreads UI text glyphs apart: glyph quad k is shifted right by k times _textSpacing, so the
 * first one stays put.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : BaseMeshEffect
{
    public float _textSpacing = 1f;

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }
        List<UIVertex> listVertexs = new List<UIVertex>();
        vh.GetUIVertexStream(listVertexs);
        int cont = vh.currentIndexCount;
        for (int i = 6; i < cont; i++)
        {
            var uiVertex = listVertexs[i];
            uiVertex.position += new Vector3(_textSpacing * (i / 6), 0f, 0f);
            listVertexs[i] = uiVertex;
            if (i % 6 <= 2)
            {
                // Stream slots 0 to 2 of each quad map to its vertices 0 to 2, and slot 4 maps to
                // vertex 3. Slots 3 and 5 repeat vertices that are already set.
                vh.SetUIVertex(uiVertex, (i / 6) * 4 + i % 6);
            }
            if (i % 6 == 4)
            {
                vh.SetUIVertex(uiVertex, (i / 6) * 4 + i % 6 - 1);
            }
        }
    }
}
