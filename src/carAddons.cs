using UnityEngine;

//Used to specify one instance of a car texture
[System.Serializable]
public class carTheme
{
	//Store settings for 6 parts per car
	public int Mat;
	/// <summary>
	/// Each part value is an index into its matching array, and -1 shows no part. Mat has no -1
	/// case and must be a valid ChassisMaterials index.
	/// </summary>
	public int aFront;
	public int aMiddle;
	public int aBack;
	public int wheelF;
	public int wheelB;
}

/// <summary>
/// Shows one car at a time by switching part renderers on or off. The part objects themselves stay
/// active.
/// </summary>
public class carAddons : MonoBehaviour
{
    //Timer to count away to next random (whole car) change
    float time;
	//Particle for when pieces change
    public ParticleSystem changeParticle;
	//Particle for a bright flash when pieces change
	public ParticleSystem flashParticle;
	//The empty parenting object we use as car body
	public GameObject car;

	//A list of chassis materials we can change to pick a random one from
    public Material[] ChassisMaterials;
        
	//These next few are lists of gameobjects we can turn on for any particular part
	//Essentially each enabled object in the list is a piece
	//We should only ever have one enabled from each list at a time, though
    public GameObject[] AddonFront;
    public GameObject[] AddonMiddle;
    public GameObject[] AddonBack;
    public GameObject[] WheelFront;
    public GameObject[] WheelBack;
    
    //Turn off all objects in the addon lists
    void disableAllObjects()
    {
		//Bit smelly this but basically loop through all the lists
		//Note: If you're adding more lists you need to update these loops
        foreach(var part in AddonFront)
        {
            // Every element in every part array needs a Renderer, or this throws.
            part.GetComponent<Renderer>().enabled = false;
        }
        foreach(var part in AddonMiddle)
        {
            part.GetComponent<Renderer>().enabled = false;
        }
        foreach(var part in AddonBack)
        {
            part.GetComponent<Renderer>().enabled = false;
        }
        foreach(var part in WheelFront)
        {
            part.GetComponent<Renderer>().enabled = false;
        }
        foreach(var part in WheelBack)
        {
            part.GetComponent<Renderer>().enabled = false;
        }
    }

    //Used when manually defining a car theme
    //Takes a carTheme class element (from below list) and applies it
    void carSet(carTheme Set)
    {
        //First, set the chassis material
        car.GetComponent<Renderer>().material = ChassisMaterials[Set.Mat];
        
		//Reset visibility of all addons
        disableAllObjects();
        
		//Trigger the changeParticle particle effect to simulate a part change
        changeParticle.Emit(30);

		//Trigger the flashParticle effect to give a bright flash
        flashParticle.Emit(2);
        
        //Turn on the relevant addons for the part
        if(Set.aFront > -1) //-1 denotes nothing
        {
            // A value above -1 must be below the array's length.
            AddonFront[Set.aFront].GetComponent<Renderer>().enabled = true;
        }
        if(Set.aMiddle > -1)
        {
            AddonMiddle[Set.aMiddle].GetComponent<Renderer>().enabled = true;
        }
        if(Set.aBack > -1)
        {
            AddonBack[Set.aBack].GetComponent<Renderer>().enabled = true;
        }
        if(Set.wheelF > -1)
        {
            WheelFront[Set.wheelF].GetComponent<Renderer>().enabled = true;
        }
        if(Set.wheelB > -1)
        {
            WheelBack[Set.wheelB].GetComponent<Renderer>().enabled = true;
        }
    }

    //Create a random car by "randomly" selecting one addon for each part
    void RandomizeCar()
    {
        //Get a random material first
        car.GetComponent<Renderer>().material = ChassisMaterials[Random.Range(0, ChassisMaterials.Length)];
        
		//Disable any enabled parts
		disableAllObjects();

		//Like carSet, trigger the two particle effects
		changeParticle.Emit(30);
        flashParticle.Emit(2);
        
		//Turn on new random parts, but only if the addon lists are not empty
        if(AddonFront.Length > 0)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1
            // can be picked.
            AddonFront[Random.Range(0, AddonFront.Length)].GetComponent<Renderer>().enabled = true;
        }
        if(AddonMiddle.Length > 0)
        {
            AddonMiddle[Random.Range(0, AddonMiddle.Length)].GetComponent<Renderer>().enabled = true;
        }
        if(AddonBack.Length > 0)
        {
            AddonBack[Random.Range(0, AddonBack.Length)].GetComponent<Renderer>().enabled = true;
        }
        if(WheelFront.Length > 0)
        {
            WheelFront[Random.Range(0, WheelFront.Length)].GetComponent<Renderer>().enabled = true;
        }
        if(WheelBack.Length > 0)
        {
            WheelBack[Random.Range(0, WheelBack.Length)].GetComponent<Renderer>().enabled = true;
        }
    }

	//Define a list of themes if using them
	public carTheme[] Theme;
	/// <summary>
	/// Starts at 0 and is incremented before use, so the first theme shown is Theme[1] when there
	/// are at least two.
	/// </summary>
	int nextTheme;

	public bool useThemes; //specify at inspector if we'll be using themes or random
	public bool jumpThroughThemes; //if we want themes to rotate on timer
    
    //How often the car displayed changes: update the timer at inspector
    public float RandomizeCarTimer = 1;

    
    // Update is called once per frame
    void Update()
    {
		
        if(useThemes)
        {
			//if we're using the preset themes list:
			if(jumpThroughThemes) //rotate according to timer
			{
				//count down until the timer is less than 0
				time -= Time.deltaTime;
				// time starts at 0, so the first change happens on the first frame.
				if(time < 0)
				{
					nextTheme++;
					// Wraps to 0. With three themes the sequence is 1, 2, 0, 1. Theme must not be
					// empty.
					if(nextTheme >= Theme.Length) nextTheme = 0;
					carSet(Theme[nextTheme]);
					// Reset rather than reduced by the overshoot, so each interval runs slightly
					// longer than RandomizeCarTimer.
					time = RandomizeCarTimer;
				}
			}
			else
			{
				//Page through themes by pressing A key
				if(Input.GetKeyDown("a"))
				{
					// Key paging never touches the timer.
					nextTheme++;
					if(nextTheme >= Theme.Length) nextTheme = 0;
					carSet(Theme[nextTheme]);
				}	
			}
        }
		else
		{
			//manage automatic random cars : Countdown to next random change
			time -= Time.deltaTime;
			if(time < 0)
			{
				//if we reach 0 : Randomise the car
				RandomizeCar();        
				//and update the timer
				time = RandomizeCarTimer;
			}
		}
            
    }
}
