/*
 * A card data asset, created from the asset menu, that holds the sprites ZEgressAnimator swaps in
 * by number: three door backs, four dog poses and eleven shotgun frames.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EgressData", menuName = "Scriptable Objects/EgressData")]
public class ZEgressData : ZCardData
{
    public Sprite back1;
    public Sprite back2;
    public Sprite back3;

    public Sprite stardog1;
    public Sprite stardog2;
    public Sprite stardog3;
    public Sprite stardog4;

    public Sprite shotgun1;
    public Sprite shotgun2;
    public Sprite shotgun3;
    public Sprite shotgun4;
    public Sprite shotgun5;
    public Sprite shotgun6;
    public Sprite shotgun7;
    public Sprite shotgun8;
    public Sprite shotgun9;
    public Sprite shotgun10;
    public Sprite shotgun11;
}
