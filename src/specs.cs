/*
 * Declares a self-test suite for the gunpowder testing framework, written as nested describe,
 * context and it blocks inside run. A top-level beforeEach loads the "test" scene. The groups then
 * check pending specs, object selection, simulated movement, the moveTo action, each matcher in
 * plain and negated form, scene resetting between specs, and the order of nested beforeEach hooks.
 * Matcher specs wrap a match(...) result in expect(...).toPass() or toFail(), so each matcher is
 * shown to succeed on a true case and to fail on a false one.
 */
using UnityEngine;

[System.Serializable]
public class specs : gunpowder  {

	public override void run() {
		describe("gunpowder", ()=>{

			beforeEach(()=>{
			  // This hook sits at the outermost level, so it applies to every spec below. Specs
			  // that move, hide or reposition objects depend on the scene being loaded again
			  // before each of them.
			  loadScene("test");
			});

			this.describe("pending tests", ()=>{
				// An it with only a description and no body.
				this.it("will test something");

				// The body asserts that matching 1 against 5 passes, which cannot hold. The group
				// stays green only if xit keeps this block from counting as a failure.
				this.xit("is failing", ()=>{
					expect(match(1).toEqual(5)).toPass();
				});
			});

			this.describe("selector", ()=>{
				this.it("can find the game object", ()=>{
					expect(match(this._("box")).toEqual(GameObject.Find("box"))).toPass();
					// This is the negative check: the result for "box" must not equal the object
					// found under the name "ball".
					expect(match(this._("box")).toEqual(GameObject.Find("ball"))).toFail();
				});
				this.describe("simulate", ()=>{
					this.describe("movement", ()=>{
						this.it("moves forward", ()=>{
							// The four expected positions imply a start near (1.6, 0.5, -13).
							// Forward and backward move x by +0.6 and -0.6, and right and left
							// move z by +0.6 and -0.6. Each check passes 0.1 as its fourth
							// argument.
							this._().simulate.movement("forward",5,()=>{
							   expect(this._("player")).toHavePosition(2.2,0.5,-13,0.1);
							});
						});
						this.it("moves backwards", ()=>{
							this._().simulate.movement("backward",5,()=>{
							   expect(this._("player")).toHavePosition(1,0.5,-13,0.1);
							});
						});
						this.it("moves right", ()=>{
							this._().simulate.movement("right",5,()=>{
							   expect(this._("player")).toHavePosition(1.6,0.5,-12.4,0.1);
							});
						});
						this.it("moves left", ()=>{
							this._().simulate.movement("left",5,()=>{
							   expect(this._("player")).toHavePosition(1.6,0.5,-13.6,0.1);
							});
						});
						// Runs a backward simulation of 50 and then a forward one of 50. It
						// expects the same positions as the 5-step specs above.
						this.xit("can run multiple movements in a single test", ()=>{
							this._().simulate.movement("backward",50,()=>{
							   expect(this._("player")).toHavePosition(1,0.5,-13,0.1);
							});
							this._().simulate.movement("forward",50,()=>{
							   expect(this._("player")).toHavePosition(2.2,0.5,-13,0.1);
							});
						});
					});
				});
				this.describe("actions", ()=>{
					this.describe("moveTo", ()=>{
					  this.it("moves the object to the correct location", ()=>{
						  // The checks below compare exact coordinates straight after moveTo, with
						  // no extra tolerance argument.
						  this._("ball").moveTo(0,3,2);
					      expect(this._("ball").getGameObject().transform.position.x).toEqual(0);
					      expect(this._("ball").getGameObject().transform.position.y).toEqual(3);
						  expect(this._("ball").getGameObject().transform.position.z).toEqual(2);
					  });
					});
				});
			});

			this.describe("matchers", ()=>{
				this.describe("toBeTruthy", ()=>{
					this.it("is true", ()=>{
						expect(match(true).toBeTruthy()).toPass();
						expect(match(false).toBeTruthy()).toFail();
					});
					this.it("is not true", ()=>{
						expect(match(false).not().toBeTruthy()).toPass();
						expect(match(true).not().toBeTruthy()).toFail();
					});
				});
				this.describe("toBeFalsy", ()=>{
					this.it("is false", ()=>{
						expect(match(false).toBeFalsy()).toPass();
						expect(match(true).toBeFalsy()).toFail();
					});
					this.it("is not false", ()=>{
						expect(match(true).not().toBeFalsy()).toPass();
						expect(match(false).not().toBeFalsy()).toFail();
					});
				});
				this.describe("toExist", ()=>{
					this.it("is null", ()=>{
					    // null serves as the missing case: the negated form must pass and the
					    // plain form must fail.
					    expect(match(null).not().toExist()).toPass();
					    expect(match(null).toExist()).toFail();
					});
					this.it("exists in scene", ()=>{
					    expect(match(this._("box")).toExist()).toPass();
					    expect(match(this._("box")).not().toExist()).toFail();
					});
				});
				this.describe("toEqual", ()=>{
					this.it("equals", ()=>{
						expect(match(1).toEqual(1)).toPass();
						expect(match(1).toEqual(3)).toFail();
					});
					this.it("does not equal", ()=>{
						expect(match(3).not().toEqual(1)).toPass();
						expect(match(1).not().toEqual(1)).toFail();
					});
				});
				this.describe("toHavePosition", ()=>{					
					
					this.it("has the correct position", ()=>{
						Vector3 position = new Vector3(1, 2, 3);
						var box = this._("box").getGameObject();
						// The position is written straight to the transform, so toHavePosition is
						// checked against a known value. The reversed (3, 2, 1) is the failing
						// case.
						box.transform.position = position;
					    expect(match(this._("box")).toHavePosition(1, 2, 3)).toPass();
					    expect(match(this._("box")).toHavePosition(3, 2, 1)).toFail();						
					});
					
					this.it("does not have the correct position", ()=>{
						Vector3 position = new Vector3(1, 2, 3);
						var box = this._("box").getGameObject();
						box.transform.position = position;
					    expect(match(this._("box")).not().toHavePosition(3, 2, 1)).toPass();
					    expect(match(this._("box")).not().toHavePosition(1, 2, 3)).toFail();										
					});
				});
				this.describe("toBeVisible", ()=>{
					this.it("is visible", ()=>{
						var ball = this._("ball").getGameObject();
						// Visibility here follows renderer.enabled: enabled must pass toBeVisible
						// and disabled must fail it. The toBeHidden specs below expect the
						// opposite.
						ball.renderer.enabled = true;
						expect(match(this._("ball")).toBeVisible()).toPass();
						ball = this._("ball").getGameObject();
						ball.renderer.enabled = false;
					    expect(match(this._("ball")).toBeVisible()).toFail();
					});
					this.it("is not visible", ()=>{
						var ball = this._("ball").getGameObject();
						ball.renderer.enabled = false;
						expect(match(this._("ball")).not().toBeVisible()).toPass();
						ball = this._("ball").getGameObject();
						ball.renderer.enabled = true;
						expect(match(this._("ball")).not().toBeVisible()).toFail();						
					});
				});
				this.describe("toBeHidden", ()=>{
					this.it("is hidden", ()=>{
						var box = this._("box").getGameObject();
						box.renderer.enabled = false;
						expect(match(this._("box")).toBeHidden()).toPass();
						box = this._("box").getGameObject();
						box.renderer.enabled = true;
					    expect(match(this._("box")).toBeHidden()).toFail();
					});
					this.it("is not hidden", ()=>{
						var box = this._("box").getGameObject();
						box.renderer.enabled = true;
						expect(match(this._("box")).not().toBeHidden()).toPass();
						box = this._("box").getGameObject();
						box.renderer.enabled = false;
					    expect(match(this._("box")).not().toBeHidden()).toFail();										
					});
				});
			});

			this.describe("resetting the scene", ()=>{
			  context("a test finishes", ()=>{
 				// These positions are read when the context body runs, before either spec inside
 				// it. They therefore hold the scene's starting positions.
 				var originalPosOfBox = this._("box").getGameObject().transform.position;
 				var originalPosOfBall = this._("ball").getGameObject().transform.position;
					this.it("moves the objects", ()=>{
						this._("box").moveTo(5,5,5);
						this._("ball").moveTo(3,3,3);
					});
				  // This spec passes only if the moves made by the previous spec are undone before
				  // it runs, for example by the top-level loadScene.
				  this.it("resets the objects", ()=>{
						this.expect(this._("box")).toHavePosition(originalPosOfBox.x, originalPosOfBox.y, originalPosOfBox.z);
						this.expect(this._("ball")).toHavePosition(originalPosOfBall.x, originalPosOfBall.y, originalPosOfBall.z);
					  });
				});
			});

			this.describe("beforeEach", ()=>{
				// count is shared by every spec in this group and never reset. The expected values
				// assume specs run in declaration order, with outer hooks before inner ones:
				// 0+1=1, then +1-1=1, then +1-1-1=0, then +1+1=2, then +1=3.
				var count = 0;
				beforeEach(()=>{
					count++;
				});
				this.it("increments the number", ()=>{
					this.expect(count).toEqual(1);
				});
				this.describe("nested beforeEach", ()=>{
					beforeEach(()=>{
						count--;
					});
					this.it("increments and decrements the number", ()=>{
						this.expect(count).toEqual(1);
					});
					this.describe("another nested beforeEach", ()=>{
						beforeEach(()=>{
							count--;
						});
						this.it("increments and double decrements the number", ()=>{
							this.expect(count).toEqual(0);
						});
					});
				});
				context("another nested beforeEach", ()=>{
					beforeEach(()=>{
						count++;
					});
					this.it("double increments the number", ()=>{
						this.expect(count).toEqual(2);
					});
				});
				// This spec is declared after the nested groups. It sees count 2 left by the
				// context spec, plus one more from the outer hook, giving 3.
				this.it("increments the number again", ()=>{
					this.expect(count).toEqual(3);
				});
			});

		});
	}

}
