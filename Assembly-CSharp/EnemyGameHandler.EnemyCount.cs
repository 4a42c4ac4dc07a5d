using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks number of living enemies to see if the level has
/// been complete. First it looks to tag to add all the tank script, but spawners can
/// further add to the count.
/// </summary>
public partial class EnemyGameHandler : MonoBehaviour
{
	List<Health> _enemies = new List<Health>();
	int EnemyCount { get { return _enemies.Count; } }


	//----Init----
	void Start()
    {
		// Only tagged objects that already exist at Start are counted. Later spawns must call
		// AddTankToCount.
		var objects = GameObject.FindGameObjectsWithTag( "Enemy" );
		foreach( var other in objects )
        {
			var comp = other.GetComponent<Health>();
			if( comp )
            {
				AddTankToCount( comp );
			}
		}

		//Spawn each included soldier type at this object's x, inside its collider's height
		_spawnPositionX = transform.position.x;
		Bounds bounds = GetComponent<Collider2D>().bounds;
		maxY = bounds.max.y;
		minY = bounds.min.y;
		for( int i = 0; i < enemySoldiers.Length; i++ )
		{
			if( includeSoldier[i] )
			{
				StartCoroutine( SpawnEnemySoldier( enemySoldiers[i], spawnRate[i], soldiersToSpawnPerWaveMin[i], soldiersToSpawnPerWaveMax[i], timeBeforeFirstSpawn[i], maxY, minY ) );
			}
		}
	}

	void OnEnable()
    {
		GameManager.OnEnemyDeath += RemoveTankFromCount;
	}

	void OnDisable()
    {
		GameManager.OnEnemyDeath -= RemoveTankFromCount;
	}


	//----Code----
	/// <summary>
	/// Used by spawners to add more enemies to the count.
	/// </summary>
	public void AddTankToCount(Health health)
    {
		//Not found, add it and continue check below
		if( _enemies.IndexOf( health ) == -1 )
        {
			_enemies.Add( health );
		}

		//Already counted
		else { return; }

		//In case the victory screen showed up after an enemy spawned, set this enemy to idle.
		//That also means we don't need to do any count increase on spawn
		if( health != null && ( GameManager.IsWon || GameManager.IsLost ) ) { health.GetComponent<EnemyAILogic>().IsIdle = true; }
	}

	void RemoveTankFromCount(HostileEntity entity)
    {
        var health = entity.Health;
		// Enemies that are not yet dead must not be removed from the count.
		if( health.IsDead == false ) { return; }

		for( int i = 0; i < _enemies.Count; i++ )
        {
			//Get index when it matches, set to null because we don't want
			//to screw with list insert/delete conventions
			if( _enemies[i] == health ) // == works, .Equals doesn't.
            {
				// Dead entries are nulled instead of removed, so the list length stays fixed and
				// EnemyCount counts every entry ever added, dead or alive.
				_enemies[i] = null;
			}
		}

		//Look for any entry still alive
		bool isDone = true;
		// The level is won only when every entry is null. An entry added after this check keeps
		// the game going until it dies too.
		for( int i = 0; i < EnemyCount; i++ )
        {
			if( _enemies[i] == null ) { continue; }
			isDone = false;
			break;
		}

		//When all entities count to null, we have won
		if( isDone ) { GameManager.Win(); }
	}
}
