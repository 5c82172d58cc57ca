const test = require('node:test');
const assert = require('node:assert');
const { JSDOM } = require('jsdom');

async function play(...lines) {
  const { window } = await JSDOM.fromFile(__dirname + '/../src/TheWay/Game/player.html', { runScripts: 'dangerously' });
  const $ = id => window.document.getElementById(id);
  for (const line of lines) {
    $('line').value = line;
    $('prompt').requestSubmit();
  }
  return $('story').textContent;
}

test('a whole round', async () => {
  const story = await play('Ruth', '5', 'LOOK', 'east', 'talk to  TOBIAS', 'Inventory', 'help');
  assert.match(story, /Welcome, Ruth[^]*6\. merchant\n> 5\nRuth the healer/);
  assert.match(story, /> LOOK\n.*\nWays out: north, east\nHere: MIRIAM\n> east\nAn old well/);
  assert.match(story, /TOBIAS\n"Faith is a well.*\n> Inventory\nYou carry herbs.*\n> help\n.*TALK TO \[PERSON\]/);
});

test('mistakes', async () => {
  const story = await play('', 'Ruth', '7', '1', 'dance', 'west', 'talk to anselm');
  assert.match(story, /> \nPlease enter a name/);
  assert.match(story, /> 7\nChoose from 1 to 6/);
  assert.match(story, /> dance\nThat is not understood[^]*No way leads west[^]*Nobody called anselm/);
});
